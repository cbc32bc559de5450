/*
 * Holds the adapters, the dialog and the view holder for the snap-and-post screens.
 * GalleryItemAdapter fills a grid of pictures: with a gallery parent each cell gets a delete
 * button, with a summary parent it does not. GalleryItem2Adapter shows the same Picture list in a
 * pager. Both decode images off the UI thread through BitmapWorkerTask. AutoCompleteAddressAdapter
 * turns typed text into address suggestions through a Filter that calls an address service.
 * ChooseTypePublic is a bottom dialog whose two checkboxes act as one exclusive choice, reported
 * through mPost.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Java.Lang;
using Android.App;
using Shared.Helper;
using Core.App.Domain;
using Core.App.Service;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Net;
using Android.Locations;
using Android.OS;
using Android.Media;
using Android.Webkit;
using System.IO;
using static Android.App.AlertDialog;
using Java.IO;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Support.V4.Content.PM;
using Android.Runtime;
using Shared.Models;


namespace App.Droid.Modules.SnapAndPost
{
	#region Gallery
	/// <summary>
	/// The gallery constructor sets mWidth, which sizes the decoded bitmaps. The summary
	/// constructor leaves it at 0.
	/// </summary>
	public class GalleryItemAdapter : BaseAdapter<Picture>
	{
		Android.App.Activity context;
		List<Picture> items;
		Frag_SnapAndPost_Gallery parentGallery;
		Frag_SnapAndPost_Summary parentSummary;
		Animation anim;
		/// <summary>
		/// Positions that have been bound at least once, whatever cell they were bound to.
		/// </summary>
		List<int> loadedPositions;
		int mWidth;
		public GalleryItemAdapter (Android.App.Activity context, List<Picture> items, Frag_SnapAndPost_Gallery parent, int width)
		{
			this.context = context;
			this.items = items;
			this.parentGallery = parent;
			this.anim = AnimationUtils.LoadAnimation(context,Resource.Animation.alpha_img);
			loadedPositions = new List<int> ();
			mWidth = width;
		}
		public GalleryItemAdapter (Android.App.Activity context, List<Picture> items, Frag_SnapAndPost_Summary parent)
		{
			this.context = context;
			this.items = items;
			this.parentSummary = parent;
			this.anim = AnimationUtils.LoadAnimation(context,Resource.Animation.alpha_img);
			loadedPositions = new List<int> ();
		}
		public override int Count {
			get {
				return items.Count;
			}
		}

		/// <summary>
		/// Callers read pictures through the typed indexer; this Java-side accessor returns null.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}
		public override Picture this[int position] {
			get { return items[position]; }
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView; // re-use an existing view, if one is available
			ViewHolderGallery viewHolder;
			var item = items [position];

			if (view == null) { // otherwise create a new one
				view = context.LayoutInflater.Inflate(Resource.Layout.slot_image, parent, false);
				// Position -1 marks a holder that has not yet shown any picture.
				viewHolder = new ViewHolderGallery { Position = -1 };
				viewHolder.ImageView = view.FindViewById<SquareImageView>(Resource.Id.imagePhoto);
				viewHolder.Button = view.FindImageButton(Resource.Id.buttonDelete);
				view.Tag = viewHolder;
				if (parentGallery != null) {
					// The click handler is attached only when a cell is created. Recycled cells
					// keep it, and the target position comes from Button.Tag, which is rewritten
					// on every bind.
					viewHolder.Button.Click += ReomvePicture;
					viewHolder.Button.Visibility = ViewStates.Visible;
				} else {
					viewHolder.Button.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				viewHolder = view.Tag as ViewHolderGallery;
			}

			// The first bind of a position always loads its picture. Later binds load only when
			// the recycled holder last showed another position. For example, a holder that showed
			// 3 and is reused for an already seen 7 reloads, but a holder rebinding 3 does not.
			if (!loadedPositions.Any (x => x == position)) {
				loadedPositions.Add (position);
				SetBitmapAsync (viewHolder.ImageView, item);
			} else if (viewHolder.Position != position) {
				SetBitmapAsync (viewHolder.ImageView, item);
			}
			viewHolder.Position = position;
			viewHolder.Button.Tag = position;

			return view;
		}
		void SetBitmapAsync(ImageView iv, Picture item)
		{
			if (BitmapWorkerTask.CancelPotentialWork (item.File.AbsolutePath, iv)) {
				// The target size is half the given width, square and centre-cropped: a width of
				// 720 decodes to 360x360.
				BitmapWorkerTask task = new BitmapWorkerTask (iv, mWidth / 2, mWidth / 2, Android.Widget.ImageView.ScaleType.CenterCrop, context);
				task.Execute (item.File.AbsolutePath);
			}
		}
		void ReomvePicture(object sender,EventArgs e)
		{
			new Builder(context)
				.SetPositiveButton(Shared.Helper.Commons.StringValue(Resource.String.alert_ok, context), (s,ar)=>
					{
						// The position is read when OK is pressed, so it matches the cell's
						// current binding.
						var position = (int)(sender as ImageButton).Tag;
						parentGallery.GridviewRemoveItem(position);
					})
					.SetNegativeButton(Shared.Helper.Commons.StringValue(Resource.String.alert_cancel, context),(s,ar)=>
					{
						//do nothing
					})
				.SetMessage(Shared.Helper.Commons.StringValue(Resource.String.remove_image_confirm, context))
				.SetTitle(Shared.Helper.Commons.StringValue(Resource.String.app_name, context))
				.Show();
		}
	}
    public class GalleryItem2Adapter : Android.Support.V4.View.PagerAdapter
    {
        List<Picture> gallery;
        Context context;
        public GalleryItem2Adapter(List<Picture> gallery, Context context)
        {
            this.gallery = gallery;
            this.context = context;
        }

        public override int Count => gallery.Count;

        /// <summary>
        /// This clears the caller's list object itself, because the adapter keeps the reference
        /// rather than a copy. AddNew likewise adopts the given list as it is.
        /// </summary>
        public void Refresh()
        {
            gallery.Clear();
            NotifyDataSetChanged();
        }

        public void AddNew(List<Picture> items)
        {
            this.gallery = items;
            NotifyDataSetChanged();
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup collection, int position)
        {
            // Each page is inflated new, added to the container and returned as its own key.
            // IsViewFromObject then matches by reference, and DestroyItem removes that same view.
            var view = (collection.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.pager_image, null);
            ImageView iv = view.FindViewById<ImageView>(Resource.Id.imageView1);
            SetBitmapAsync(iv, position);
            collection.AddView(view);
            return view;
        }
        void SetBitmapAsync(ImageView iv, int position)
        {
            var item = gallery[position];
            if (BitmapWorkerTask.CancelPotentialWork(item.File.AbsolutePath, iv))
            {
                BitmapWorkerTask task = new BitmapWorkerTask(iv, 100, 100, ImageView.ScaleType.FitCenter, context);
                task.Execute(item.File.AbsolutePath);
            }
        }
        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == (View)objectValue;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            container.RemoveView((View)objectValue);
        }
    }
	public class AutoCompleteAddressAdapter : BaseAdapter, IFilterable
	{
		Context mContext;

		private Filter filter;
        public List<ResponseAddressGoolge> itemsResult;
		/// <summary>
		/// When true, PerformFiltering returns no results, so typing produces no suggestions.
		/// </summary>
		public bool StopFilter = false;
		private List<string> resultList = new List<string>();
		public AutoCompleteAddressAdapter(Context context):this(context,3)
		{}
		private int mMinLenghSearch = 3;
		public AutoCompleteAddressAdapter(Context context,int minLenghSearch)
		{
			mContext = context;
			filter = new AutoFilter(this);
			mMinLenghSearch = minLenghSearch;
		}
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
			View view = convertView;
			ViewHolder viewHolder = null;
			if (view == null)
			{
				// otherwise create a new one
				view = mContext.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.simple_dropdown_item_1line, null);
				viewHolder = new ViewHolder();
				viewHolder.TextView = view.FindTextView(Resource.Id.text1);
				viewHolder.TextView.SetTextColor(HelperCommons.GetColor(mContext, Resource.Color.black_text));
				view.Tag = viewHolder;
			}
			else
			{
				viewHolder = view.Tag as ViewHolder;
			}

			viewHolder.TextView.Text = resultList[position];
            return view;
        }

        public override int Count => resultList.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return resultList[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }


		public Filter Filter
		{
			get { return filter; }
		}
		public int MinLenght
		{
			get { return mMinLenghSearch; }
		}
		public class AutoFilter : Filter
		{
			readonly AutoCompleteAddressAdapter mAdapter;
			public AutoFilter(AutoCompleteAddressAdapter adapter)
			{
				mAdapter = adapter;
			}
			/// <summary>
			/// Android runs PerformFiltering on a background thread, so the blocking service call
			/// in FindItems does not stall the UI.
			/// </summary>
			protected override FilterResults PerformFiltering(ICharSequence constraint)
			{

				var returnObj = new FilterResults();
	
				Java.Lang.Object[] res_array = { };


				IEnumerable<Java.Lang.Object> result;
				if (!mAdapter.StopFilter && constraint != null && !string.IsNullOrEmpty(constraint.ToString()))
				{

					var data = constraint.ToString();

					var list = FindItems(data);
					if (list != null)
					{
						result = from s in list select (Java.Lang.Object)s;
						res_array = result.ToArray();
					}

					returnObj.Count = res_array.Count();

				}
				else
				{
					returnObj.Count = 0;
				}

				returnObj.Values = res_array;
				return returnObj;
			}

			protected override void PublishResults(ICharSequence constraint, FilterResults results)

			{

				// A non-empty result replaces resultList and refreshes the list. Otherwise
				// resultList is emptied and the data set is marked invalid.
				if (results != null && results.Count > 0)

				{

					mAdapter.resultList = results.Values.ToArray<string>().ToList<string>();

					mAdapter.NotifyDataSetChanged();


				}

				else
				{
					mAdapter.resultList = new List<string>();
					mAdapter.NotifyDataSetInvalidated();

				}
			}

			private List<string> FindItems(string keyName = "")
			{
				// Spaces are ignored when checking the minimum length: "a b" counts as 2
				// characters, which is below the default of 3, so no lookup is made and
				// itemsResult is cleared.
				if (keyName.Replace(" ","").Length < mAdapter.MinLenght)
				{
					mAdapter.itemsResult = null;
					return null;
				}
				// A fixed place name is appended to every query before it is sent to the service.
				keyName += " Singapore";
				try
				{

					// Waits for the service call to finish. itemsResult keeps the full response
					// objects in the same order as the returned address strings, so a suggestion's
					// position also indexes its response object.
					var result = TaskHelper.Get(ServiceHelper.Service.GetAllAddressFromGoogle(keyName)).Result;
					if (result != null && result.Count > 0)
					{
						mAdapter.itemsResult = result;
						return result.Select(x => x.Address).ToList();
					}
					else
					{
						mAdapter.itemsResult = null;
						return null;
					}

				}
				catch {
					return null;
				}
			}

		}
	}
	#endregion

	public class ChooseTypePublic : Android.Support.V4.App.DialogFragment
    {
        public Action<PostTypePublicEnum> mPost;
		PostTypePublicEnum? mPostType;
        public override void OnResume()
        {
            // The window is sized to full width with a transparent background here, once the
            // dialog window exists.
            Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
			SetStyle((int)DialogFragmentStyle.NoFrame, Android.Resource.Style.Theme);
            base.OnResume();
        }
        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
			Dialog.Window.Attributes.WindowAnimations = Resource.Style.dialog_animation;
            Dialog.Window.SetGravity(GravityFlags.Bottom);
        }
		Android.Widget.CheckBox chxInternal, chxPublish;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			View mView = inflater.Inflate(Resource.Layout.popup_type_public, container, false);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
			chxInternal = mView.FindCheckBox(Resource.Id.chxInternal);
			chxPublish = mView.FindCheckBox(Resource.Id.chxPublish);
			TextView textPost = mView.FindTextView(Resource.Id.textPost);

			textPost.Click += (s, e) =>
			{
				// Posting is refused, with a short message, until one of the two types is
				// selected.
				if (!mPostType.HasValue)
				{
					HelperCommons.ShowMessageShort("Please select Posted Listing To");
					return;
				}
				mPost?.Invoke(mPostType.Value);
			};
			chxInternal.CheckedChange += (s, e) =>
			{
				PostTypeSelected(PostTypePublicEnum.Internal);
			};
			chxPublish.CheckedChange += (s, e) =>
			{
				PostTypeSelected(PostTypePublicEnum.Publish);
			};

			return mView;
		}
		/// <summary>
		/// If the box that changed is now checked, its type becomes the selection and the other box
		/// is unchecked. Unchecking that other box is not the current selection, so it changes
		/// nothing. If a box is unchecked while its type is selected, the selection is cleared. For
		/// example, checking Internal selects Internal, and unchecking it afterwards leaves no
		/// selection.
		/// </summary>
		void PostTypeSelected(PostTypePublicEnum postType)
		{
			
			if (postType == PostTypePublicEnum.Internal? chxInternal.Checked: chxPublish.Checked)
			{
				mPostType = postType;
				UnChangeChecked(postType == PostTypePublicEnum.Internal ? chxPublish:chxInternal);
			}
			else if (postType == mPostType)
			{
				mPostType = null;
			}
		}
		void UnChangeChecked(Android.Widget.CheckBox chx2)
		{
			Activity.RunOnUiThread(() =>
			{
				if (chx2.Checked)
				{
					chx2.Checked = false;
				}
			});
		}
	}

	/// <summary>
	/// Derives from Java.Lang.Object so it can be stored in a View's Tag and fetched when a cell is
	/// recycled.
	/// </summary>
	public class ViewHolderGallery : Java.Lang.Object
	{
		public SquareImageView ImageView { get; set; }
		public ImageButton Button { get; set; }
		public int Position { get; set; }
	}
}
