using System;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The loading part of a screen (Layout_Loading, or a view holding progressLoading, txtErrorLoading and reload):
    ///     the progress while the screen loads, a message and the reload button when it could not, and the content
    ///     (when given) in their place once loaded. ReLoadEvent is raised by the reload button.
    /// </summary>
    public class Loading
    {
        private readonly View loadingView;
        private readonly View content;
        private readonly View progress;
        private readonly TextView txtError;
        private readonly View btnReload;

        public event EventHandler ReLoadEvent;

        public Loading(View view, int loadingId, View content = null) : this(view.FindViewById(loadingId), content)
        {
        }

        public Loading(View loadingView, View content = null)
        {
            this.loadingView = loadingView;
            this.content = content;
            progress = loadingView.FindView(Resource.Id.progressLoading);
            txtError = loadingView.FindTextView(Resource.Id.txtErrorLoading);
            btnReload = loadingView.FindView(Resource.Id.reload);
            btnReload.Click += (s, e) =>
            {
                Show();
                ReLoadEvent?.Invoke(this, EventArgs.Empty);
            };
        }

        public void Show()
        {
            SetState(true, null);
        }

        public void Hide()
        {
            loadingView.Visibility = ViewStates.Gone;
            if (content != null)
            {
                content.Visibility = ViewStates.Visible;
            }
        }

        public void ShowReload(string message = null)
        {
            SetState(false, message ?? loadingView.Context.GetString(Resource.String.reloadpage));
        }

        public void ShowError()
        {
            SetState(false, loadingView.Context.GetString(Resource.String.servererror));
        }

        public void RemoveEvent()
        {
            ReLoadEvent = null;
        }

        private void SetState(bool isLoading, string message)
        {
            loadingView.Visibility = ViewStates.Visible;
            if (content != null)
            {
                content.Visibility = ViewStates.Gone;
            }
            progress.Visibility = isLoading ? ViewStates.Visible : ViewStates.Gone;
            txtError.Text = message ?? "";
            txtError.Visibility = isLoading ? ViewStates.Gone : ViewStates.Visible;
            btnReload.Visibility = isLoading ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
