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

        /// <summary>Back pops the fragment back stack first.</summary>
        public override void OnBackPressed()
        {
            if (supportFragmentManager != null && supportFragmentManager.PopBackStackNow()) return;
            base.OnBackPressed();
        }

        internal override void DispatchState() => supportFragmentManager?.MoveToState(State);

        internal override void PerformCreateOptionsMenu()
        {
            var menu = new Menu();
            bool show = OnCreateOptionsMenu(menu);
            if (supportFragmentManager != null)
                foreach (var f in supportFragmentManager.MenuFragments) f.OnCreateOptionsMenu(menu, MenuInflater);
            show &= OnPrepareOptionsMenu(menu);
            if (supportFragmentManager != null)
                foreach (var f in supportFragmentManager.MenuFragments) f.OnPrepareOptionsMenu(menu);
            SetOptionsMenu(show || menu.Items.Count > 0 ? menu : null);
        }

        internal override bool PerformOptionsItemSelected(IMenuItem item)
        {
            if (OnOptionsItemSelected(item)) return true;
            if (supportFragmentManager != null)
                foreach (var f in supportFragmentManager.MenuFragments) if (f.OnOptionsItemSelected(item)) return true;
            return base.PerformOptionsItemSelected(item);
        }
    }

    /// <summary>A part of an activity's screen with its own view and lifecycle.</summary>
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The activity the fragment is attached to (set by the fragment manager).</summary>
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        /// <summary>
        /// A fragment with no activity reads its resources from the application context in this
        /// stub, unlike AndroidX, which throws when the fragment is not attached to a context.
        /// </summary>
        public Resources Resources => (Context ?? Application.Context).Resources;
        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>The view OnCreateView returned.</summary>
        public View View { get; internal set; }

        public Bundle Arguments { get; set; }
        public bool HasOptionsMenu { get; set; }
        public bool RetainInstance { get; set; }
        public bool IsHidden { get; internal set; }
        internal string Tag { get; set; }

        /// <summary>Where the fragment's lifecycle has got to (Created, Started, Resumed), as the manager runs it.</summary>
        internal Activity.LifeState State { get; set; }

        /// <summary>
        /// Nothing happens when the fragment has no activity in this stub, unlike AndroidX, which
        /// throws when the fragment is not attached.
        /// </summary>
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

        /// <summary>
        /// The dialog is null by default in this stub, unlike AndroidX, whose default creates a
        /// plain Dialog for the fragment's context and theme.
        /// </summary>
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

        public virtual void DismissAllowingStateLoss() => Dismiss();
    }

    /// <summary>
    /// The fragments of an activity. Committed transactions run on the next pass of the looper: a
    /// fragment added to a container gets OnCreate, OnCreateView (its view goes into the container),
    /// OnActivityCreated, then the activity's Start/Resume; a dialog fragment is shown as the top dialog.
    /// </summary>
    public partial class FragmentManager : Java.Lang.Object
    {
        readonly List<(Fragment Fragment, int ContainerId)> added = new List<(Fragment, int)>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();

        internal FragmentManager(FragmentActivity activity) { Activity = activity; }

        internal FragmentActivity Activity { get; }

        /// <summary>The fragments that add to the options menu, in the order they were added.</summary>
        internal IEnumerable<Fragment> MenuFragments => added.ConvertAll(a => a.Fragment).FindAll(f => f.HasOptionsMenu && !f.IsHidden);

        /// <summary>The fragments added, in order.</summary>
        internal IEnumerable<Fragment> Fragments => added.ConvertAll(a => a.Fragment);

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id)
        {
            // Pending transactions run before the lookup in this stub, so a fragment that was only
            // just committed is already found, unlike AndroidX, which searches only the fragments
            // already added.
            ExecutePendingTransactions();
            for (int i = added.Count - 1; i >= 0; i--) if (added[i].ContainerId == id) return added[i].Fragment;
            return null;
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            pending.Add(transaction);
            Android.App.Application.Platform.Post(() => ExecutePendingTransactions());
        }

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
                    Attach(op.Fragment, op.ContainerId, op.Tag, null);
                    break;
                case FragmentTransaction.OperationKind.Replace:
                    op.Replaced.Clear();
                    foreach (var old in added.FindAll(a => a.ContainerId == op.ContainerId && a.ContainerId != 0))
                    {
                        op.Replaced.Add(old.Fragment);
                        Detach(old.Fragment);
                    }
                    Attach(op.Fragment, op.ContainerId, op.Tag, null);
                    break;
                case FragmentTransaction.OperationKind.Remove:
                    op.RemovedFrom = added.Find(a => a.Fragment == op.Fragment).ContainerId;
                    Detach(op.Fragment);
                    break;
            }
        }

        /// <summary>Back: the last transaction on the back stack is undone; false when the stack is empty.</summary>
        internal bool PopBackStackNow()
        {
            ExecutePendingTransactions();
            if (backStack.Count == 0) return false;
            var transaction = backStack.Pop();
            for (int i = transaction.Operations.Count - 1; i >= 0; i--)
            {
                var op = transaction.Operations[i];
                switch (op.Kind)
                {
                    case FragmentTransaction.OperationKind.Add:
                        Detach(op.Fragment);
                        break;
                    case FragmentTransaction.OperationKind.Replace:
                        Detach(op.Fragment);
                        foreach (var old in op.Replaced) Attach(old, op.ContainerId, old.Tag, null);
                        break;
                    case FragmentTransaction.OperationKind.Remove:
                        Attach(op.Fragment, op.RemovedFrom, op.Fragment.Tag, null);
                        break;
                }
            }
            return true;
        }

        /// <summary>A fragment a layout names (&lt;fragment android:name=...&gt;): it is added at once, its view into the layout's frame.</summary>
        internal void AttachInflated(Fragment fragment, ViewGroup frame) => Attach(fragment, 0, null, frame);

        void Attach(Fragment fragment, int containerId, string tag, ViewGroup frame)
        {
            fragment.Activity = Activity;
            fragment.FragmentManager = this;
            fragment.Tag = tag;
            added.Add((fragment, containerId));
            fragment.OnCreate(null);
            fragment.State = Android.App.Activity.LifeState.Created;
            var dialogFragment = frame == null && containerId == 0 ? fragment as DialogFragment : null;
            if (dialogFragment != null) dialogFragment.Dialog = dialogFragment.OnCreateDialog(null);
            var container = frame ?? (containerId != 0 ? Activity.FindViewById<ViewGroup>(containerId) : null);
            if (containerId != 0 && container == null) throw new ArgumentException("No view found for id 0x" + containerId.ToString("x") + " for fragment " + fragment.GetType().Name);
            var view = fragment.OnCreateView(LayoutInflater.From(Activity), container, null);
            fragment.View = view;
            if (view != null && container != null && view.Parent == null) container.AddView(view);
            fragment.OnActivityCreated(null);
            if (dialogFragment != null) Android.App.Application.Platform.ShowDialog(dialogFragment);
            Move(fragment, Activity.State);
            if (fragment.HasOptionsMenu) Activity.InvalidateOptionsMenu();
        }

        internal void DetachNow(Fragment fragment) => Detach(fragment);

        void Detach(Fragment fragment)
        {
            int at = added.FindIndex(a => a.Fragment == fragment);
            if (at < 0) return;
            added.RemoveAt(at);
            // A removed fragment is only stopped and taken out of its container here; no destroy
            // or detach callbacks run, unlike AndroidX, which destroys the fragment's view and,
            // when the removal is not kept on the back stack, the fragment itself.
            Move(fragment, Android.App.Activity.LifeState.Created);
            if (fragment.View?.Parent is ViewGroup parent) parent.RemoveView(fragment.View);
            if (fragment is DialogFragment) Android.App.Application.Platform.DismissDialog(fragment);
            if (fragment.HasOptionsMenu) Activity.InvalidateOptionsMenu();
            fragment.Activity = null;
            fragment.View = null;
            fragment.State = Android.App.Activity.LifeState.Initialized;
        }

        /// <summary>The activity's state changed: its fragments follow.</summary>
        internal void MoveToState(Android.App.Activity.LifeState state)
        {
            foreach (var fragment in added.ConvertAll(a => a.Fragment)) Move(fragment, state);
        }

        static void Move(Fragment fragment, Android.App.Activity.LifeState target)
        {
            var Created = Android.App.Activity.LifeState.Created;
            var Started = Android.App.Activity.LifeState.Started;
            var Resumed = Android.App.Activity.LifeState.Resumed;
            // An activity that is destroyed leaves its fragments at Created in this stub, unlike
            // AndroidX, which destroys and detaches them.
            if (target == Android.App.Activity.LifeState.Destroyed) target = Created;
            if (fragment.State == Created && target >= Started) { fragment.OnStart(); fragment.State = Started; }
            if (fragment.State == Started && target == Resumed) { fragment.OnResume(); fragment.State = Resumed; }
            if (fragment.State == Resumed && target < Resumed) { fragment.OnPause(); fragment.State = Started; }
            if (fragment.State == Started && target < Started) { fragment.OnStop(); fragment.State = Created; }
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

            /// <summary>What running the operation took away, for the back stack to put back.</summary>
            public List<Fragment> Replaced { get; } = new List<Fragment>();
            public int RemovedFrom { get; set; }
        }

        internal IReadOnlyList<Operation> Operations => operations;
        internal bool AddedToBackStack { get; private set; }
        bool isCommitted;

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => With(OperationKind.Add, fragment, containerViewId, null);
        public FragmentTransaction Add(Fragment fragment, string tag) => With(OperationKind.Add, fragment, 0, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => With(OperationKind.Replace, fragment, containerViewId, null);
        internal FragmentTransaction Remove(Fragment fragment) => With(OperationKind.Remove, fragment, 0, null);

        /// <summary>
        /// The name is ignored in this stub, unlike AndroidX, which keeps it so that a pop by name
        /// can find the entry.
        /// </summary>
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
            // Commit always returns 0 in this stub, unlike AndroidX, which returns the back stack
            // entry's identifier when AddToBackStack was called and a negative number otherwise.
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
        /// <summary>
        /// The fragment manager is ignored in this stub, unlike AndroidX, whose adapter adds and
        /// attaches the page fragments through it.
        /// </summary>
        protected FragmentPagerAdapter(FragmentManager fm) { }

        public abstract Fragment GetItem(int position);
    }
}
