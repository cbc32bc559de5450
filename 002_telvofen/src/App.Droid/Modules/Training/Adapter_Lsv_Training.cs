/*
 * Binds the training items held by a TrainingLoader to Android list rows. GetView reuses a
 * recycled row when one is passed in. Otherwise it inflates Row_Training and caches the row's text
 * views and register button in a ViewHolderTraining, which it stores in the row's Tag. It then
 * fills the fields from the item at that position. Items flagged as new fade in once.
 * RegisterClick must be set before rows are first inflated, because the button listener is
 * attached only at inflation time.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using Shared.Commons;
using Shared.Models;
using Shared.Models.Training;
using SC = Core.App.Domain.Common.StatusLoad;
using Android.Text;
using Xamarin;
using Android.Views.Animations;
using System;
using Java.Text;

namespace App.Droid.Modules.Training
{
    public class Adapter_Training : BaseAdapter
    {
        /// <summary>
        /// Count and GetView both read its Models list, so list positions are indexes into Models.
        /// </summary>
        public readonly TrainingLoader _itemLoader;

        Activity _context;
        private Animation _fadein;

        /// <summary>
        /// Invoked with the clicked button as sender; that button's Tag holds the row's course id
        /// as a string.
        /// </summary>
        public EventHandler RegisterClick;

        public Adapter_Training(Activity context, TrainingLoader itemLoader) : base()
        {
            _itemLoader = itemLoader;
            _context = context;
            
            // Loaded once in the constructor and shared by every row that fades in.
            _fadein = AnimationUtils.LoadAnimation(context, Resource.Animation.fade_in);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolderTraining holder = null;

            // Read before the row is prepared, so position must be a valid index into Models.
            var objVm = _itemLoader.Models[position];

            var view = convertView;
            // A recycled row already carries its holder in Tag, so the view lookups are skipped.
            if (view != null)
            {
                holder = view.Tag as ViewHolderTraining;
            }
            else
            {
                view = _context.LayoutInflater.Inflate(Resource.Layout.Row_Training, null);

                holder = new ViewHolderTraining();
                holder.NumberItem = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_item_no);
                holder.Topic = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_topic);
                holder.CourseDate = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_courseDate);
                holder.Venue = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_venue);
                holder.Contact = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_contact);
                holder.Type = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_type);
                holder.Category = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_category);
                holder.CPDFee = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_CPD_Fees);
                holder.Lecture = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_lecturer);
                holder.SeatAvailable = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_seat_available);

                // Adds the closing-date and register-button lookups and wires the click once per
                // inflated row, so recycling never stacks listeners.
                GetViewEachApp(view, holder);
                
                view.Tag = holder;
            }

            // Row numbers are one-based, so position 0 shows "1".
            holder.NumberItem.Text = string.Format("{0}", position + 1);


            holder.Topic.Text = objVm.Obj.Topic;
            holder.Venue.Text = objVm.Obj.Venue;
            // CourseDate and SeatAvaiableHTML hold HTML markup and are rendered as styled text.
            holder.CourseDate.TextFormatted = Html.FromHtml(objVm.Obj.CourseDate);
            holder.Contact.Text = objVm.Obj.Contact;
            holder.Type.Text = objVm.Obj.Type;
            holder.Category.Text = objVm.Obj.Category;
            holder.CPDFee.Text = objVm.Obj.CPDFee;
            holder.Lecture.Text = objVm.Obj.Lecture;
            holder.SeatAvailable.TextFormatted = Html.FromHtml(objVm.Obj.SeatAvaiableHTML);
            // Runs on every bind, recycled or not, because the button's visibility and Tag change
            // from item to item.
            GetViewEachAppValue(holder, objVm);

            if (objVm != null && objVm.IsNew)
            {
                // Clearing IsNew after starting the animation keeps later rebinds of the same item
                // from replaying the fade.
                view.StartAnimation(_fadein);
                objVm.IsNew = false;
            }

            return view;
        }

        private void GetViewEachApp(View view, ViewHolderTraining holder)
        {
            holder.CloseDate = HelperControll.FindTextView(view, Resource.Id.trainingRow_lbl_closingDate);
            holder.Register = HelperControll.FindButton(view, Resource.Id.Training_btnRegister);
            // Rows inflated while no handler is set get no click listener at all.
            if (RegisterClick != null)
            {
                holder.Register.Click += (s, a) =>
                {
                    RegisterClick(s, a);
                };
            }
        }

        private void GetViewEachAppValue(ViewHolderTraining holder, ItemViewCustom<TrainingModel> item)
        {
            holder.CloseDate.Text = item.Obj.CloseDate;
            // For a course that is already registered, the button is Gone, so it takes no space in
            // the row.
            holder.Register.Visibility = item.Obj.Registered ? ViewStates.Gone : ViewStates.Visible;
            holder.Register.Tag = item.Obj.CourseId.ToString();
        }

        /// <summary>
        /// The id is the position, so it does not follow an item when the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return _itemLoader.Models.Count;
            }
        }

        /// <summary>
        /// Callers get nothing from here and must read items from _itemLoader.Models directly.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag.
    /// </summary>
    public class ViewHolderTraining : Java.Lang.Object
    {
        public TextView NumberItem { get; set; }
        public TextView Topic { get; set; }
        public TextView CourseDate { get; set; }
        public TextView Venue { get; set; }
        public TextView Contact { get; set; }
        public TextView Lecture { get; set; }
        public TextView SeatAvailable { get; set; }

        public TextView Type { get; set; }
        public TextView Category { get; set; }
        public TextView CPDFee { get; set; }

        public TextView CloseDate { get; set; }
        public Button Register { get; set; }
    }
}
