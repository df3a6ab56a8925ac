/*
 * Binds the answer options of one multiple-choice question to radio-button rows and reports the
 * chosen option to the owning activity. GetView checks the row whose option id equals
 * SelectedOptionID and attaches a click handler once per recycled row view. A click records the
 * new id and unchecks the previously clicked radio. If no report has been made since the last
 * GetView, it also calls OnOptionListItemClick and closes the dialog through
 * App.DialogFragmentHelper. The dialogDismissed flag is shared between binding and clicking: each
 * GetView clears it and the first click after that sets it, so one click is reported per round of
 * binding.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Activities.ApprovalWorkFlow;
using EvveDor.Mobile.SydneyAndroid.Fragments;
using EvveDor.Mobile.SydneyAndroid.Helpers;

namespace EvveDor.Mobile.SydneyAndroid.Adapters.ApprovalWorkflow
{
    public class MultipleChoiceOptionsAdapter : BaseAdapter<string>
    {
        SubmissionQuestionsActivity Owner { get; set; }
        int SelectedOptionID { get; set; }
        int SelectedRadioPosition { get; set; }
        RadioButton SelectedRadioButton { get; set; }
        bool dialogDismissed = true;
        public List<QuestionOption> MultipleChoiceOptions { get; set; }


        public MultipleChoiceOptionsAdapter(SubmissionQuestionsActivity owner, List<QuestionOption> multipleChoiceOptions, int selectedOptionID)
        {
            Owner = owner;
            SelectedOptionID = selectedOptionID;
            MultipleChoiceOptions = multipleChoiceOptions;
        }

        public override int Count
        {
            get
            {
                return MultipleChoiceOptions.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the option's description, not the option itself, so callers of GetItem see
            // only the text.
            return MultipleChoiceOptions.ElementAt(position).description; ;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override string this[int position]
        {
            get { return MultipleChoiceOptions.ElementAt(position).description; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.FromContext(Owner).Inflate(Resource.Layout.my_multiple_choice_options_listview, parent, false);
            }
            // Cleared on every bind so that the next radio click will notify the owner again.
            dialogDismissed = false;

            var text = convertView.FindViewById<TextView>(Resource.Id.txtMultipleChoiceOption);
            var radio = convertView.FindViewById<RadioButton>(Resource.Id.radMultipleChoiceOption);

            var option = MultipleChoiceOptions.ElementAt(position);
            text.Text = string.IsNullOrEmpty(option.description) ? string.Empty : option.description;
            radio.Checked = option.approval_question_option_id == this.SelectedOptionID;
            // A non-null Tag marks a recycled view that already has a click handler, so the
            // handler is attached once per view rather than once per bind.
            bool hasClickHandler = radio.Tag != null;
            // The Tag is rewritten on every bind and the handler reads it at click time, so a
            // recycled view reports the position it currently shows, not the one it was first
            // bound to.
            radio.Tag = position;
            if (!hasClickHandler)
            radio.Click += (s, e) =>
            {
                var clickedPosition = (int)radio.Tag;
                var clickedOption = MultipleChoiceOptions.ElementAt(clickedPosition);
                SelectedOptionID = clickedOption.approval_question_option_id;
                // Unchecks the earlier radio only when a different row is clicked; clicking the
                // same row again leaves it checked.
                if(clickedPosition != SelectedRadioPosition && SelectedRadioButton != null)
                    SelectedRadioButton.Checked = false;

                SelectedRadioPosition = clickedPosition;
                SelectedRadioButton = convertView.FindViewById<RadioButton>(Resource.Id.radMultipleChoiceOption);
                if (!dialogDismissed)
                {
                    Owner.OnOptionListItemClick(clickedOption);
                    dialogDismissed = true;
                    if (App.DialogFragmentHelper != null)
                    {
                        App.DialogFragmentHelper.CloseMyDialog();
                    }
                }
            };
            if (SelectedRadioButton != null && radio != SelectedRadioButton)
            {
                SelectedRadioButton = radio;
            }
            return convertView;
        }
    }
}
