using Android.Content;
using Android.OS;
using Android.Views;
using App.Droid.Helpers;
using App.Droid.Modules.Common;

namespace App.Droid.Modules.SnapAndPost
{
    /// <summary>
    ///     Step 2 of Snap &amp; Post: the listing's photos, taken with the camera or chosen from the gallery, kept in the
    ///     parent's Gallery and shown in a grid, where each can be removed.
    /// </summary>
    public class Frag_SnapAndPost_Gallery : CameraHelper
    {
        /// <summary>Set when the photos change, so that the Summary step shows them again.</summary>
        public static bool GallaryIsChanged;

        View view;
        Frag_SnapAndPost parent;
        GridViewExtends gridView;

        public Frag_SnapAndPost_Gallery()
        {
        }

        public Frag_SnapAndPost_Gallery(Frag_SnapAndPost pParent)
        {
            parent = pParent;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A fragment made through the parameterless constructor has no parent yet, so it looks
            // up the Snap & Post fragment in content_frame. This must happen before any handler or
            // RefreshGridView touches parent.Gallery.
            parent = parent ?? FragmentManager.FindFragmentById(Resource.Id.content_frame) as Frag_SnapAndPost;
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.SnapAndPost_Gallery, container, false);
            view.FindButton(Resource.Id.btnTakePicture).Click += TakeAPicture;
            view.FindButton(Resource.Id.btnOpenFolder).Click += OpenFolder;
            gridView = view.FindViewById<GridViewExtends>(Resource.Id.gridview_gallery);
            CreateDirectoryForPictures();
            RefreshGridView();
            return view;
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Each picture the camera or gallery result yields is added to the parent's shared
            // list. The flag is raised so the Summary step redraws.
            OnActivityResult(requestCode, resultCode, data, picture =>
            {
                parent.Gallery.Add(picture);
                GallaryIsChanged = true;
                RefreshGridView();
            });
        }

        /// <summary>
        /// The position is the grid index. It equals the index in parent.Gallery because the
        /// adapter is built directly on that list.
        /// </summary>
        public void GridviewRemoveItem(int position)
        {
            parent.Gallery.RemoveAt(position);
            GallaryIsChanged = true;
            RefreshGridView();
        }

        public void ResetPage()
        {
            GallaryIsChanged = true;
            RefreshGridView();
        }

        void RefreshGridView()
        {
            // The adapter is rebuilt rather than notified, so it picks up the current list and the
            // grid's current width.
            gridView.Adapter = new GalleryItemAdapter(Activity, parent.Gallery, this, gridView.Width);
        }
    }
}
