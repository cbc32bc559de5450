/*
 * Draws the four-tab footer for the snap-and-post flow and passes tab changes on to its parent
 * fragment. Tab positions are 0 property info, 1 gallery, 2 map and 3 summary. A tap maps the
 * tapped button to its position and calls SetNewTabActive, which the parent's back and next
 * buttons also call. Leaving tab 0 goes ahead only if the parent's information check passes. On
 * success the old button is greyed, the new one is highlighted, the parent swaps the visible pane,
 * and currentActive records the new position.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;

namespace App.Droid.Modules.SnapAndPost
{
    public class Frag_Footer_SnapAndPost : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Position of the highlighted tab. It starts from the "tabactive" argument and changes
        /// only after a switch has succeeded.
        /// </summary>
        int currentActive = 0;
        /// <summary>
        /// Set by the constructor. After a re-creation through the parameterless constructor it is
        /// found in OnCreate, and it may then be null.
        /// </summary>
        Frag_SnapAndPost parent;
        ImageButton btnPropertyInfo, btnMap, btnGallery, btnSummary;
        /// <summary>
        /// Scratch reference written by ButtonChangeBackground. For a position outside 0–3 it keeps
        /// whichever button was set last.
        /// </summary>
        ImageButton btn;
        public Frag_Footer_SnapAndPost()
        {
        }
        public Frag_Footer_SnapAndPost(Frag_SnapAndPost pParent)
        {
            this.parent = pParent;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The null-coalescing keeps a parent that was passed to the constructor. Only a
            // re-created footer falls back to looking up the fragment in content_frame.
            parent = parent ?? FragmentManager.FindFragmentById(Resource.Id.content_frame) as Frag_SnapAndPost;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.Frag_SnapAndPost_Footer, container, false);
            btnPropertyInfo = HelperControll.FindImageButton(view, Resource.Id.snapAndPost_footer_tabpropertyinfo_img);
            btnMap = HelperControll.FindImageButton(view, Resource.Id.snapAndPost_footer_tabmap_img);
            btnGallery = HelperControll.FindImageButton(view, Resource.Id.snapAndPost_footer_tabgallery_img);
            btnSummary = HelperControll.FindImageButton(view, Resource.Id.snapAndPost_footer_tabsummary_img);
            // Reading Arguments throws when no bundle was attached; the catch then starts on tab
            // 0. A bundle without the key also gives 0.
            try
            {
                currentActive = Arguments.GetInt("tabactive");
            }
            catch (Exception)
            {
                currentActive = 0;
            }
            // Highlights only the starting tab. The other three keep the look they have in the
            // layout.
            ButtonChangeBackground(currentActive);

            btnPropertyInfo.Click += Tab_Click;
            btnMap.Click += Tab_Click;
            btnGallery.Click += Tab_Click;
            btnSummary.Click += Tab_Click;
            return view;
        }

        private void Tab_Click(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                // Defaults to 0, so a sender that matches no button counts as property info. Note
                // that gallery is 1 and map is 2, which differs from the order the fields are
                // declared in.
                int id = 0;
                ImageButton button = sender as ImageButton;
                if (button.Id == btnPropertyInfo.Id)
                {
                    id = 0;
                }
                else if (button.Id == btnGallery.Id)
                {
                    id = 1;
                }
                else if (button.Id == btnMap.Id)
                {
                    id = 2;
                }
                else if (button.Id == btnSummary.Id)
                {
                    id = 3;
                }

                // Tapping the tab that is already active does nothing.
                if (id != currentActive)
                {
                    SetNewTabActive(currentActive, id);
                }
            });
        }


        /// <summary>
        /// Example: on tab 0 the user taps map, so oldActive is 0 and newActive is 2. The parent
        /// checks the information form first. If the check reports an error, nothing changes.
        /// Otherwise button 0 turns grey, button 2 turns green, the parent shows pane 2, and
        /// currentActive becomes 2.
        /// </summary>
        public void SetNewTabActive(int oldActive, int newActive)
        {
            bool error = false;
            if (oldActive == 0)
            {
                parent.CheckInfomation(out error);
            }
            if (!error)
            {
                ButtonChangeBackground(oldActive, false);
                ButtonChangeBackground(newActive, true);
                if (parent != null)
                {
                    parent.SetTabActive(oldActive, newActive);
                }
                // Assigned last, so a failed check leaves the stored position untouched.
                currentActive = newActive;
            }
        }

        /// <summary>
        /// Method allow to modify the background color and the image of tab.
        /// 
        /// Only 2 case change - off and on.
        /// 
        /// </summary>
        /// <param name="position">
        ///  the position of tab.
        ///  
        ///  position:: ImageButton :: in the Layout.XML
        /// </param>
        /// <param name="active">
        ///  only 2 case { on, off.}
        /// </param>

        public void ButtonChangeBackground(int position, bool active = true)
        {
            // Stays 0 when the position matches no case.
            int idImg = 0;
            switch (position)
            {
                case 0:
                    btn = btnPropertyInfo;
                    idImg = active ? Resource.Drawable.ActionBarInformationReload : Resource.Drawable.ActionBarInformationReloadGrey;
                    break;
                case 1:
                    btn = btnGallery;
                    idImg = active ? Resource.Drawable.ActionBarGallery : Resource.Drawable.ActionBarGalleryGrey;
                    break;
                case 2:
                    btn = btnMap;
                    idImg = active ? Resource.Drawable.ActionBarMap : Resource.Drawable.ActionBarMapGrey;
                    break;
                case 3:
                    btn = btnSummary;
                    idImg = active ? Resource.Drawable.ActionBarSummary : Resource.Drawable.ActionBarSummaryGrey;
                    break;
                default:
                    break;
            }
            // A button that is still null because OnCreateView has not run is skipped inside
            // SetBackgroundTabActive.
            SetBackgroundTabActive(btn, idImg, active);
        }

        private void SetBackgroundTabActive(ImageButton img, int idImage, bool active = true)
        {
            if (img == null)
            {
                return;
            }
            if (active)
            {
                // Active tabs get a green background and inactive ones white. The image is
                // replaced in both cases.
                img.SetBackgroundColor(HelperCommons.GetColor(Activity, Resource.Color.Green));
            }
            else
            {
                img.SetBackgroundColor(HelperCommons.GetColor(Activity, Resource.Color.White));
            }
            img.SetImageDrawable(HelperCommons.GetDrawable(Activity, idImage));
        }
    }
}
