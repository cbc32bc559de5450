/*
 * Supplies suggestions to an AutoCompleteTextView by querying a remote service for up to ten
 * project or street names that match the typed text. The nested AutoFilter does the lookup in
 * PerformFiltering, then PublishResults replaces resultList and notifies the view. The adapter
 * keeps the current strings, and GetView draws each one. The public Enable and StopFilter flags
 * and IsProjectSearch let callers switch the lookup off or pick which service is called.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.App.Domain;
using Core.App.Service;
using Shared.Helper;
using System;

namespace App.Droid.Modules.Common.Adapters
{
    public class AutoCompleteAdapter :
        BaseAdapter, IFilterable
    {
        /// <summary>
        /// Used as the page size of the service request, with page 1, so at most this many
        /// suggestions are asked for.
        /// </summary>
        private static int MAX_RESULTS = 10;
        private Context mContext;
        private List<string> resultList = new List<string>();
        private Filter filter;
        /// <summary>
        /// Either StopFilter true or Enable false makes PerformFiltering return an empty result
        /// without calling the service.
        /// </summary>
        public bool StopFilter = false;
        private bool isProject = true;
        public bool Enable = true;

        public AutoCompleteAdapter(Context context)
        {
            mContext = context;
            // One filter instance is created per adapter and returned from every Filter call.
            filter = new AutoFilter(this);
        }

        public bool IsProjectSearch
        {
            get { return isProject; }
            set { isProject = value; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolder holder = null;
            if (view == null)
            {
                view = ((LayoutInflater)mContext.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_item2, null);

                holder = new ViewHolder();
                holder.TextView = Helpers.HelperControll.FindTextView(view, Resource.Id.spinner_item2_Text);
                holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(mContext, Resource.Color.color_Main));

                view.Tag = holder;
            }
            else
            {
                holder = view.Tag as ViewHolder;
            }

            holder.TextView.Text = resultList[position];
            return view;
        }

        public override int Count
        {
            get { return resultList.Count; }
        }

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

        public class AutoFilter : Filter
        {
            private readonly AutoCompleteAdapter mAdapter;

            public AutoFilter(AutoCompleteAdapter adapter)
            {
                this.mAdapter = adapter;
            }

            /// <summary>
            /// Android runs this on a worker thread, which is why the blocking service call in
            /// FindItems can be made here.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var filterResults = new FilterResults();
                // Starts as an empty array, so a failed lookup still publishes a zero-count
                // result.
                Java.Lang.Object[] returns = { };

                if (mAdapter.Enable && !mAdapter.StopFilter && constraint != null && !string.IsNullOrEmpty(constraint.ToString()))
                {
                    var s = constraint.ToString();
                    var items = FindItems(s);
                    if (items != null)
                        returns = items.Select(x => (Java.Lang.Object)x).ToArray();
                    filterResults.Count = returns.Count();
                }
                else
                {
                    filterResults.Count = 0;
                }

                filterResults.Values = returns;

                return filterResults;
            }

            /// <summary>
            /// Runs on the UI thread with the result of PerformFiltering; it is the only place
            /// resultList is replaced.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                if (results != null && results.Count > 0)
                {
                    // The Java object array from PerformFiltering is converted back into strings
                    // for GetView.
                    mAdapter.resultList = results.Values.ToArray<string>().ToList();
                    mAdapter.NotifyDataSetChanged();
                } 
                else
                {
                    mAdapter.resultList = new List<string>();
                    // An empty result calls NotifyDataSetInvalidated rather than
                    // NotifyDataSetChanged, so the view drops its suggestions.
                    mAdapter.NotifyDataSetInvalidated();
                }
            }

            private List<string> FindItems(string keyName = "")
            {
                try
                {
                    // IsProjectSearch chooses the endpoint: project names when true, street names
                    // when false. Both take the same keyname, page and size.
                    if (mAdapter.isProject)
                        return TaskHelper.Get(ServiceHelper.Service.AutoProjectNameList(new AutoProjectName { keyname = keyName, Page = 1, Size = MAX_RESULTS })).Result;
                    else
                        return TaskHelper.Get(ServiceHelper.Service.AutoStreetNameList(new AutoStreetName { keyname = keyName, Page = 1, Size = MAX_RESULTS })).Result;
                }
                catch
                {
                    // Any exception becomes null, which PerformFiltering turns into an empty
                    // result rather than a crash.
                    return null;
                }
            }
        }
    }
}
