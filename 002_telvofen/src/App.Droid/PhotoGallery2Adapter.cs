/*
 * Acts as a ViewPager adapter showing one image per URL in the list. With isShowDialog false, a
 * clickable layout is used and image taps are forwarded to ItemClick. With isShowDialog true, the
 * dialog layout is used and clicks are not wired. Each page's view is also its key object, which
 * lets IsViewFromObject compare by reference and DestroyItem remove the view directly.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;
using Android.Support.V4.View;
using UrlImageViewHelper;
using Android.App;
using Android.Views.Animations;
using Java.Lang;

namespace App.Droid
{
    public class PhotoGallery2Adapter : PagerAdapter
    {
        public event EventHandler ItemClick;

        List<string> gallery;
        bool isShowDialog;

        /// <summary>
        /// Delegates to the list-only constructor, so isShowDialog is false and the clickable
        /// layout is used.
        /// </summary>
        public PhotoGallery2Adapter(Activity context, List<string> urls, int widthImage, int heightImage, string ceaNo, string licenNo) : this(urls)
        {
        }

        public PhotoGallery2Adapter(List<string> gallery, bool isShowDialog)
        {
            this.gallery = gallery;
            this.isShowDialog = isShowDialog;
        }

        public PhotoGallery2Adapter(List<string> urls) : this(urls, false)
        {
        }

        public override int Count
        {
            get { return gallery.Count; }
        }

        public void Refresh()
        {
            // The list reference is kept as given, so this empties the caller's list as well. The
            // pager is then told it has no pages.
            gallery.Clear();
            NotifyDataSetChanged();
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup collection, int position)
        {
            LayoutInflater inflater = (LayoutInflater)collection.Context.GetSystemService(Android.Content.Context.LayoutInflaterService);

            View layout;
            ImageView imageView;
            if (!isShowDialog)
            {
                layout = inflater.Inflate(Resource.Layout.PhotoGalleryAdapterLayout, null);
                imageView = layout.FindViewById<ImageView>(Resource.Id.imgPhoto);

                imageView.Clickable = true;
                // ItemClick is read at click time, so handlers added after the page was built
                // still receive the click.
                imageView.Click += (s, e) => { if (ItemClick != null) ItemClick(s, e); };
            }
            else
            {
                layout = inflater.Inflate(Resource.Layout.PhotoGalleryDialogAdapterLayout, null);
                imageView = layout.FindViewById<ImageView>(Resource.Id.imageview);
            }            

            // Loads the image for this position from its URL and fits it inside the view.
            imageView.SetUrlDrawable(gallery[position], ImageView.ScaleType.FitCenter, false);

            collection.AddView(layout);

            // The returned layout is the page key that IsViewFromObject and DestroyItem receive.
            return layout;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == objectValue;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            container.RemoveView((View)objectValue);
        }
    }
}
