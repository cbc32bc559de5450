/*
 * Builds a screen's title bar in place and wires its two image buttons. The left button calls
 * ButtonLeftClick if a handler is attached; otherwise it opens the home page drawer, but only when
 * showMenu and isHomePage are both true. The right button only forwards its click to
 * ButtonRightClick. SetBackgroundButtonLeft and SetBackgroundButtonRight change a button's image
 * and also make it visible again, even after the constructor hid it.
 */
using System;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The title bar of a screen: Layout_Title put into the view whose id is given, with a left button (the left
    ///     menu on a section's page, else the image layoutId), the title and a right button (the image menuId).
    /// </summary>
    public class Title
    {
        private readonly TextView txtTitle;

        public ImageButton btnLeft { get; private set; }

        public ImageButton btnRight { get; private set; }

        public event EventHandler ButtonLeftClick;

        public event EventHandler ButtonRightClick;

        public Title(Android.Support.V4.App.Fragment fragment, View view, int titleId, bool showTitleBar, bool showMenu, bool isHomePage,
            int layoutId, int menuId, string title, bool showButton = true, GravityFlags titleGravity = GravityFlags.Center)
        {
            var container = (ViewGroup)view.FindViewById(titleId);
            // Removing earlier children lets the same container be rebuilt without stacking two
            // bars in it.
            container.RemoveAllViews();
            // Passing the container with attachToRoot false gives the bar the container's layout
            // params, and the AddView below attaches it once.
            var titleView = fragment.Activity.LayoutInflater.Inflate(Resource.Layout.Layout_Title, container, false);
            container.AddView(titleView);
            // When hidden, the container is Gone and takes no space, but its buttons are still set
            // up and wired.
            container.Visibility = showTitleBar ? ViewStates.Visible : ViewStates.Gone;

            txtTitle = titleView.FindTextView(Resource.Id.textViewTitle);
            txtTitle.Gravity = titleGravity;
            SetTitle(title);

            btnLeft = titleView.FindImageButton(Resource.Id.btnLeft);
            // A non-zero layoutId takes priority even when showMenu and isHomePage are both true;
            // when none of these cases applies, the button is Invisible, so it still keeps its
            // space.
            if (layoutId != 0)
            {
                SetBackgroundButtonLeft(layoutId);
            }
            else if (showMenu && isHomePage)
            {
                SetBackgroundButtonLeft(Resource.Drawable.ic_menu);
            }
            else
            {
                btnLeft.Visibility = ViewStates.Invisible;
            }
            // The handler is checked at click time, so ButtonLeftClick can be subscribed after
            // construction, and once subscribed it replaces the drawer behaviour.
            btnLeft.Click += (s, e) =>
            {
                if (ButtonLeftClick != null)
                {
                    ButtonLeftClick(s, e);
                }
                else if (showMenu && isHomePage)
                {
                    // This requires HomePage's static DrawerLayout and DrawerFragment to be set
                    // before the button is pressed.
                    HomePage.DrawerLayout.OpenDrawer(HomePage.DrawerFragment);
                }
            };

            btnRight = titleView.FindImageButton(Resource.Id.btnRight);
            // With menuId 0 and showButton true, the right button keeps the image and visibility
            // that Layout_Title gives it.
            if (menuId != 0)
            {
                SetBackgroundButtonRight(menuId);
            }
            else if (!showButton)
            {
                btnRight.Visibility = ViewStates.Invisible;
            }
            btnRight.Click += (s, e) => ButtonRightClick?.Invoke(s, e);
        }

        public void SetTitle(string title)
        {
            txtTitle.Text = title;
        }

        public void SetBackgroundButtonLeft(int imageId)
        {
            btnLeft.SetImageResource(imageId);
            btnLeft.Visibility = ViewStates.Visible;
        }

        public void SetBackgroundButtonRight(int imageId)
        {
            btnRight.SetImageResource(imageId);
            btnRight.Visibility = ViewStates.Visible;
        }
    }
}
