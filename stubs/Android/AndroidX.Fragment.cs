// Stand-in for the Android platform: AndroidX.Fragment.App (fragments, dialog fragments, the fragment manager).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    /// <summary>An activity that hosts fragments.</summary>
    public partial class FragmentActivity : Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    /// <summary>A part of an activity's screen with its own view and lifecycle.</summary>
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The activity the fragment is attached to (set by the fragment manager).</summary>
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Resources Resources => (Context ?? Application.Context).Resources;
        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>The view OnCreateView returned.</summary>
        internal View View { get; set; }

        public Bundle Arguments { get; set; }
        public bool HasOptionsMenu { get; set; }
        public bool RetainInstance { get; set; }
        public bool IsHidden { get; internal set; }
        internal string Tag { get; set; }

        public void StartActivity(Intent intent) => Activity?.StartActivity(intent);

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
    }

    /// <summary>A fragment shown as a dialog over the activity.</summary>
    public partial class DialogFragment : Fragment
    {
        public DialogFragment() { }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; internal set; }
        public bool Cancelable { get; set; } = true;
        bool isShowing;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => null;

        /// <summary>Adds the fragment to the manager; the fragment manager runs it as the top dialog.</summary>
        public virtual void Show(FragmentManager manager, string tag)
        {
            isShowing = true;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        /// <summary>Adds the fragment in the given transaction and commits it.</summary>
        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            isShowing = true;
            return transaction.Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (!isShowing) return;
            isShowing = false;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }
    }

    /// <summary>The fragments of an activity; transactions are kept and run by the fragment manager.</summary>
    public partial class FragmentManager : Java.Lang.Object
    {
        readonly List<(Fragment Fragment, int ContainerId)> added = new List<(Fragment, int)>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity) { Activity = activity; }

        internal FragmentActivity Activity { get; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id)
        {
            ExecutePendingTransactions();
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].ContainerId == id) return added[i].Fragment;
            return null;
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            pending.Add(transaction);
            Android.App.Application.Platform.Post(() => ExecutePendingTransactions());
        }

        /// <summary>Runs the committed transactions: the fragments' records change here, their views are the host's.</summary>
        public bool ExecutePendingTransactions()
        {
            if (pending.Count == 0) return false;
            var toRun = pending.ToArray();
            pending.Clear();
            foreach (var transaction in toRun)
            {
                foreach (var op in transaction.Operations) Apply(op);
                if (transaction.AddedToBackStack) backStack.Push(transaction);
            }
            return true;
        }

        void Apply(FragmentTransaction.Operation op)
        {
            switch (op.Kind)
            {
                case FragmentTransaction.OperationKind.Add:
                    Attach(op.Fragment, op.ContainerId, op.Tag);
                    break;
                case FragmentTransaction.OperationKind.Replace:
                    added.RemoveAll(a => a.ContainerId == op.ContainerId && a.ContainerId != 0 && Detach(a.Fragment));
                    Attach(op.Fragment, op.ContainerId, op.Tag);
                    break;
                case FragmentTransaction.OperationKind.Remove:
                    added.RemoveAll(a => a.Fragment == op.Fragment && Detach(a.Fragment));
                    break;
            }
        }

        void Attach(Fragment fragment, int containerId, string tag)
        {
            fragment.Activity = Activity;
            fragment.FragmentManager = this;
            fragment.Tag = tag;
            added.Add((fragment, containerId));
        }

        static bool Detach(Fragment fragment)
        {
            fragment.Activity = null;
            fragment.View = null;
            return true;
        }
    }

    /// <summary>A list of fragment operations, run by the manager after Commit.</summary>
    public partial class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Operation> operations = new List<Operation>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal enum OperationKind { Add, Replace, Remove }

        internal sealed class Operation
        {
            internal Operation(OperationKind kind, Fragment fragment, int containerId, string tag)
            {
                Kind = kind;
                Fragment = fragment;
                ContainerId = containerId;
                Tag = tag;
            }

            public OperationKind Kind { get; }
            public Fragment Fragment { get; }
            public int ContainerId { get; }
            public string Tag { get; }
        }

        internal IReadOnlyList<Operation> Operations => operations;
        internal bool AddedToBackStack { get; private set; }
        bool isCommitted;

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => With(OperationKind.Add, fragment, containerViewId, null);
        public FragmentTransaction Add(Fragment fragment, string tag) => With(OperationKind.Add, fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => With(OperationKind.Replace, fragment, containerViewId, null);
        internal FragmentTransaction Remove(Fragment fragment) => With(OperationKind.Remove, fragment, 0, null);

        public FragmentTransaction AddToBackStack(string name)
        {
            AddedToBackStack = true;
            return this;
        }

        public int Commit()
        {
            if (isCommitted) throw new InvalidOperationException("commit already called");
            isCommitted = true;
            manager.Enqueue(this);
            return 0;
        }

        FragmentTransaction With(OperationKind kind, Fragment fragment, int containerId, string tag)
        {
            operations.Add(new Operation(kind, fragment, containerId, tag));
            return this;
        }
    }

    /// <summary>A pager adapter whose pages are fragments.</summary>
    public abstract partial class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) { }

        public abstract Fragment GetItem(int position);
    }
}
