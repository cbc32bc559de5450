/*
 * An AutoCompleteTextView that debounces filtering: each edit longer than the character threshold
 * moves a deadline forward and posts a delayed check. Only the check that runs after the latest
 * deadline starts the real filter, using the most recent text. An optional ProgressBar is shown
 * while filtering and hidden in OnFilterComplete.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace App.Droid.Modules.Common.Adapters
{
    public class DelayAutoCompleteTextView : AutoCompleteTextView
    {
        /// <summary>
        /// Debounce delay in milliseconds; SetAutoCompleteDelay changes it for later edits.
        /// </summary>
        private int mAutoCompleteDelay = 750;
        /// <summary>
        /// The comparison is strict, so with the default of 2 filtering starts at the third
        /// character.
        /// </summary>
        private int mNumberCharBeginSearch = 2;
        private Java.Lang.ICharSequence mTextWaitPost;
        private int mKeyCodeWaitPost;
        private ProgressBar mLoadingIndicator;
        private DateTime timeLastPost;
        /// <summary>
        /// The Handler is created in the constructor, so delayed checks run on the thread that
        /// built the view.
        /// </summary>
        private Handler handler;

        public DelayAutoCompleteTextView(Context context)
            : base(context)
        {
            this.handler = new Handler();
        }

        public DelayAutoCompleteTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.handler = new Handler();
        }

        public DelayAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            this.handler = new Handler();
        }

        public void SetLoadingIndicator(ProgressBar progressBar)
        {
            mLoadingIndicator = progressBar;
        }

        public void SetAutoCompleteDelay(int autoCompleteDelay)
        {
            this.mAutoCompleteDelay = autoCompleteDelay;
        }

        public int NumberCharBeginSearch
        {
            get { return mNumberCharBeginSearch; }
            set { mNumberCharBeginSearch = value; }
        }

        protected override void PerformFiltering(Java.Lang.ICharSequence text, int keyCode)
        {
            if (text != null && text.Length() > mNumberCharBeginSearch)
            {
                // Each qualifying edit pushes the deadline out. For example, with 750 ms, edits at
                // 0 and 300 ms set it to about 1050 ms, so the check posted at 0 finds it has not
                // passed and does nothing.
                timeLastPost = DateTime.Now.AddMilliseconds(mAutoCompleteDelay);
                mTextWaitPost = text;
                mKeyCodeWaitPost = keyCode;

                // Every edit posts its own callback; older ones are not removed but are skipped by
                // the deadline test in PostFilter.
                handler.PostDelayed(() => { PostFilter(text, keyCode); }, mAutoCompleteDelay);
            }
        }

        private void PostFilter(Java.Lang.ICharSequence text, int keyCode)
        {
            // Filtering goes ahead only once no later edit has moved the deadline.
            if (DateTime.Now > this.timeLastPost)
            {
                if (mLoadingIndicator != null)
                {
                    mLoadingIndicator.Visibility = ViewStates.Visible;
                }
                // Uses the stored latest text and key code, not the values captured by this
                // callback.
                base.PerformFiltering(mTextWaitPost, mKeyCodeWaitPost);
            }
        }

        /// <summary>
        /// Hides the loading indicator when the adapter's filter reports its results.
        /// </summary>
        public override void OnFilterComplete(int count)
        {
            if (mLoadingIndicator != null)
            {
                mLoadingIndicator.Visibility = ViewStates.Gone;
            }
            base.OnFilterComplete(count);
        }
    }
}
