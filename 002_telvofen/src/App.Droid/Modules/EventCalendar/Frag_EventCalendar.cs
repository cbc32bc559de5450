/*
 * Shows a month calendar grid with the signed-in user's events, plus a list of that month's events
 * and a bottom sheet with one event's details. Frag_EventCalendar owns a GregorianCalendar that it
 * shares by reference with Adapter_Calendar. Previous/next buttons move that calendar, and
 * RefreshCalendar rebuilds the grid's day strings. It then posts CalendarUpdater, which fetches
 * that month's events and feeds them to both adapters. The grid adapter is only created from
 * OnGlobalLayout, once the frame's height is known, because cell heights are derived from it.
 * Tapping a grid cell or a list row opens Frag_EventCalendar_DialogDetail, which receives the
 * event as JSON in its arguments.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Core.App.Domain;
using Shared.Helper;
using Shared.Models;
using Shared.Models.EventCalendar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace App.Droid.Modules.EventCalendar
{
	public class Frag_EventCalendar : Shared.UIControls.BaseEventCalendar, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
	{
		private bool firstLoad = true;
		/// <summary>
		/// Static, so one inflated view outlives individual fragment instances. OnCreateView first
		/// detaches it from any old parent before inflating again.
		/// </summary>
		private static View view;
		private TextView title;
		private ProgressBar loading;
		/// <summary>
		/// The same object is handed to Adapter_Calendar, so NextMonth and PreviousMonth move the
		/// month that the adapter also reads.
		/// </summary>
		public Java.Util.GregorianCalendar month;
		public Java.Util.GregorianCalendar itemmonth;
		public Adapter_Calendar adapter;
		private GridViewExtends gridview;
		public Handler handler;
		/// <summary>
		/// Filled by CalendarUpdater and passed to the grid adapter. Adapter_Calendar.RefreshDays
		/// clears whatever list the adapter holds, so this list can be emptied until the next fetch
		/// refills it.
		/// </summary>
		private List<EventCalendarModel> eventModels;
		private FrameLayout rLayout;
		private ListView lvResult;
		private Adapter_Event adapterEvent;

		private Common.Loading loadingEvent;
		private TextView txtNoEvent;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}


		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			SelectLeftMenu((int)Shared.Menu.MenuEnum.EventCalendar);

			HomePage.LastSelectedSection = (int)Shared.Menu.MenuEnum.EventCalendar; // Event Calendar

			Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;
		}

		public static Frag_EventCalendar NewInstance()
		{
			return new Frag_EventCalendar { Arguments = new Bundle() };
		}

		/// <summary>
		/// Wires up the views and posts the first CalendarUpdater. The grid adapter is not set
		/// here; it is created later in OnGlobalLayout.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			if (view != null)
			{
				var parent = (ViewGroup)view.Parent;
				if (parent != null)
					parent.RemoveView(view);
			}
			try
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				view = inflater.Inflate(Resource.Layout.MainEventCalendar, null);
			}
			catch (Exception ex)
			{
			}

			// Java month numbers and "MMMM yyyy" titles are produced with the US locale.
			// Adapter_Calendar sets the same default, so the grid's yyyy-MM-dd strings match the
			// strings the handlers compare against.
			Java.Util.Locale.Default = Java.Util.Locale.Us;
			month = (Java.Util.GregorianCalendar)Java.Util.Calendar.GetInstance(Java.Util.Locale.Us);
			itemmonth = (Java.Util.GregorianCalendar)month.Clone();

			gridview = view.FindViewById<GridViewExtends>(Resource.Id.gridview);
			handler = new Handler();
			// Posting defers the first fetch until after this method has returned the view.
			handler.Post(() => CalendarUpdater());

			title = HelperControll.FindTextView(view, Resource.Id.title);
			title.Text = DateFormat.Format("MMMM yyyy", month);

			view.FindViewById<View>(Resource.Id.previous).Click += (s, a) => {
				PreviousMonth();
				RefreshCalendar();
				
			};
			view.FindViewById<View>(Resource.Id.next).Click += (s, a) => {
				NextMonth();
				RefreshCalendar();
			};

			gridview.ItemClick += Gridview_ItemClick;

			rLayout = HelperControll.FindFrameLayout(view, Resource.Id.rLayout);
			// The layout listener fires after rLayout has been measured. OnGlobalLayout needs that
			// height to size the calendar rows.
			rLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            loading = HelperControll.FindProgressBar(view, Resource.Id.calendarLoading);
            loading.Visibility = ViewStates.Invisible;

            lvResult = HelperControll.FindListView(view, Resource.Id.myEvent);

            lvResult.ItemClick += ListViewResult_ItemClick;

            loadingEvent = new Common.Loading(view, Resource.Id.eventLoading, lvResult);
            loadingEvent.ReLoadEvent += ReloadPage;
            loadingEvent.Hide();

            txtNoEvent = HelperControll.FindTextView(view, Resource.Id.noEvent);
            txtNoEvent.Visibility = ViewStates.Gone;

            eventModels = new List<EventCalendarModel>();
            SetUpTitle(view);

            return view;
		}

        /// <summary>
        /// Raised by the loading control's reload action, shown when the network was unavailable.
        /// It retries the same fetch.
        /// </summary>
        private void ReloadPage(object sender, EventArgs e)
        {
            handler.Post(() => CalendarUpdater());
        }

        private void ListViewResult_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var eventData = adapterEvent[e.Position];
            ShowEventDetail(eventData);
        }

        /// <summary>
        /// The grid holds leading days from the previous month and trailing days from the next. A
        /// cell with a day above 10 in the first 8 positions is a previous-month day, so the view
        /// steps back one month. A day below 7 past position 28 steps forward. For example, in a
        /// grid that starts with 29, 30, 31, tapping position 1 (day 30) moves to the previous
        /// month.
        /// </summary>
        private void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var position = e.Position;
            var selectedGridDate = Adapter_Calendar.dayString[position];
            string[] separatedDate = selectedGridDate.Split('-');
            var gridvalue = int.Parse(separatedDate[2].Replace("^0*", ""));

            if ((gridvalue > 10) && (position < 8))
            {
                PreviousMonth();
                RefreshCalendar();
            }
            else if ((gridvalue < 7) && (position > 28))
            {
                NextMonth();
                RefreshCalendar();
            }
            // The event lookup compares the tapped cell's yyyy-MM-dd string with each event's
            // DateString. Only the first match is shown, and nothing opens when no event falls on
            // that date.
            if(eventModels != null && eventModels.Count > 0)
            {
                var eventData = eventModels.Where(x => x.DateString == selectedGridDate).FirstOrDefault();
                ShowEventDetail(eventData);
            }
            
        }

        /// <summary>
        /// Uses the fragment's own FragmentManager and a fixed tag, so each tap shows a new detail
        /// dialog for the chosen event.
        /// </summary>
        private void ShowEventDetail(EventCalendarModel eventItem)
        {
            if (eventItem != null)
            {
                var ft = base.FragmentManager.BeginTransaction();
                var newFragment = Frag_EventCalendar_DialogDetail.NewInstance(eventItem);
                newFragment.Show(ft, "dialog_fragment_eventdetail");
            }
        }

		private void SetUpTitle(View view)
		{
			var lbTitle = GetString(Resource.String.sidemenu_event_calendar);
			var title = new Common.Title(this, view, Resource.Id.title_bar, true, true, true, 0, 0, lbTitle, false, GravityFlags.Center);
		}

		/// <summary>
		/// Java months are 0-based. At the year's last month (11) it wraps to the first month of
		/// the next year, on day 1. Otherwise it only increments the month field.
		/// </summary>
		protected void NextMonth()
		{
			if (month.Get(Java.Util.CalendarField.Month) == month.GetActualMaximum(Java.Util.CalendarField.Month))
			{
				month.Set((month.Get(Java.Util.CalendarField.Year) + 1),
					month.GetActualMinimum(Java.Util.CalendarField.Month), 1);
			}
			else
				month.Set(Java.Util.CalendarField.Month,
						month.Get(Java.Util.CalendarField.Month) + 1);

		}

		/// <summary>
		/// Mirror of NextMonth. At the first month (0) it moves to the last month of the previous
		/// year, on day 1.
		/// </summary>
		protected void PreviousMonth()
		{
			if (month.Get(Java.Util.CalendarField.Month) == month
					.GetActualMinimum(Java.Util.CalendarField.Month))
			{
				month.Set((month.Get(Java.Util.CalendarField.Year) - 1),
						month.GetActualMaximum(Java.Util.CalendarField.Month), 1);
			}
			else
				month.Set(Java.Util.CalendarField.Month,
						month.Get(Java.Util.CalendarField.Month) - 1);
		}

		/// <summary>
		/// Order matters here. RefreshDays rebuilds the grid's date strings for the new month and
		/// clears the adapter's event list. The posted CalendarUpdater then fetches and fills in
		/// the events for that month.
		/// </summary>
		public void RefreshCalendar()
		{
			adapter.RefreshDays();
			adapter.NotifyDataSetChanged();
			handler.Post(() => CalendarUpdater());

			title.Text = DateFormat.Format("MMMM yyyy", month);
		}
		
		/// <summary>
		/// Awaits slimLock so that only one fetch and redraw runs at a time, even when the month is
		/// changed quickly. The lock is released at the end whether or not the network was
		/// available.
		/// </summary>
		public async void CalendarUpdater()
		{
			await slimLock.WaitAsync();

            if (ServiceHelper.Service.NetworkAvailable())
            {
                loading.Visibility = ViewStates.Visible;
                lvResult.Visibility = ViewStates.Gone;
                txtNoEvent.Visibility = ViewStates.Gone;
                loadingEvent.Show();
                // The month is converted to the first day of the month for the request. For
                // example, Java month 0 of 2024 gives "2024-1-01", which parses as 1 January 2024.
                var date = DateTime.Parse(string.Format("{0}-{1}-01", month.Get(Java.Util.CalendarField.Year), month.Get(Java.Util.CalendarField.Month) + 1));
                try
                {
                    // If the fetch throws, an error message is shown and eventModels keeps its
                    // previous value.
                    eventModels = await GetEventsAsync(date);
                }
                catch
                {
                    HelperCommons.ShowMessageShort(Commons.MessageServerError);
                }
                if(eventModels != null && eventModels.Count > 0)
                {
                    adapter.SetItems(eventModels);
                    adapter.NotifyDataSetChanged();
                    lvResult.SetSelectionAfterHeaderView();
                    lvResult.Visibility = ViewStates.Visible;

                }
                else
                {
                    txtNoEvent.Visibility = ViewStates.Visible;
                }
                

                UpdateListView(eventModels);

                // Only after the first load does this simulate a tap on today's cell, so today's
                // event detail opens if one exists. FindIndex returns -1 when today's date is not
                // among the grid strings.
                if (firstLoad)
                {
                    var currentDate = Commons.ToStringFormatStandard(DateTime.Now, "yyyy-MM-dd");
                    var pos = Adapter_Calendar.dayString.FindIndex(x => x == currentDate);
                    gridview.PerformItemClick(view, pos, 0);
                    firstLoad = false;
                }
                loading.Visibility = ViewStates.Gone;
                loadingEvent.Hide();
            }
            else
            {
                loadingEvent.ShowReload();
            }


            slimLock.Release();
		}

        /// <summary>
        /// The list adapter is created lazily, on the first non-empty result. After that it is
        /// cleared and refilled on each call, so an empty result leaves the list empty.
        /// </summary>
        private void UpdateListView(List<EventCalendarModel> items)
        {
            if (adapterEvent == null)
            {
                if (items != null && items.Count > 0)
                {
                    adapterEvent = new Adapter_Event(this.Activity, items);
                    lvResult.Adapter = adapterEvent;
                }
                    
            }
            else
            {
                adapterEvent.Clear();
                if(items != null && items.Count > 0)
                {
                    adapterEvent.SetData(items);
                }
                
            }
        }
        

        /// <summary>
        /// rLayout.Height is only valid after layout, so the grid adapter is built here with that
        /// height. The listener is then removed, so the adapter is created once. Before API 16 only
        /// the older removal method exists.
        /// </summary>
        public void OnGlobalLayout()
		{
			var observer = rLayout.ViewTreeObserver;
			adapter = new Adapter_Calendar(base.Activity, month, rLayout.Height, this.eventModels);
			gridview.Adapter = adapter;

			if ((int)Build.VERSION.SdkInt < 16)
			{
				observer.RemoveGlobalOnLayoutListener(this);
			}
			else
			{
				observer.RemoveOnGlobalLayoutListener(this);
			}
		}

		/// <summary>
		/// Sends the month's first day as "dd-MMM-yyyy" together with the current user's
		/// identifiers. A null response yields null. Otherwise each event is wrapped in an
		/// EventCalendarModel and the list is sorted by StartDate.
		/// </summary>
		private async Task<List<EventCalendarModel>> GetEventsAsync(DateTime date)
		{


			var request = new EventRequest
			{
				CurrentDate = Commons.ToStringFormatStandard(date, "dd-MMM-yyyy"),
				NRICNo = User.CurrentUser.LoginResponse?.UserId,
				CeaRegNo = User.CurrentUser.LoginResponse?.CeaNo,
			};
			EventsResponse response = null;
			response = await TaskHelper.Get<EventsResponse>(ServiceHelper.Service.EventSearch(request));
			if (response != null)
			{
                return response.Events.Select(x => new EventCalendarModel(x)).OrderBy(x => x.StartDate).ToList();
            }
			return null;
		}
		
	}

    #region Frag_EventCalendar_DialogDetail
    public class Frag_EventCalendar_DialogDetail : Android.Support.V4.App.DialogFragment
    {
        private EventCalendarModel item;

        /// <summary>
        /// The event is serialized to JSON in the fragment arguments, which keeps it available when
        /// Android recreates the dialog.
        /// </summary>
        public static Frag_EventCalendar_DialogDetail NewInstance(EventCalendarModel pItem)
        {
            var frag = new Frag_EventCalendar_DialogDetail();
            frag.Arguments = new Bundle();
            frag.Arguments.PutString("item", Newtonsoft.Json.JsonConvert.SerializeObject(pItem));
            return frag;
        }

        /// <summary>
        /// Stretches the dialog to full width with a transparent background. It dismisses itself
        /// when no item was read from the arguments.
        /// </summary>
        public override void OnResume()
        {
            this.Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            this.Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            this.SetStyle((int)DialogFragmentStyle.NoFrame, Android.Resource.Style.Theme);

            base.OnResume();
            if(item == null)
            {
                this.Dismiss();
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Animation.slide_up_down; 
            // Anchors the dialog to the bottom of the screen, and the slide animation makes it
            // appear from below.
            Dialog.Window.SetGravity(GravityFlags.Bottom);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            item = Newtonsoft.Json.JsonConvert.DeserializeObject<EventCalendarModel>(Arguments.GetString("item"));
            View view = inflater.Inflate(Resource.Layout.popup_EventCalendarDetail, container, false);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle); //This hides the dialog title.
            HelperControll.FindTextView(view, Resource.Id.txtDescription).Text = item.Description;
            HelperControll.FindTextView(view, Resource.Id.txtDay).Text = item.Duration;
            HelperControll.FindTextView(view, Resource.Id.txtEventName).Text = item.NameOfEvent;
            HelperControll.FindTextView(view, Resource.Id.txtPlace).Text = item.Venue;
            HelperControll.FindTextView(view, Resource.Id.txtDate).Text = item.StartDate.HasValue ? Commons.ToStringFormatStandard(item.StartDate.Value, "dd-MMM-yyyy") : "";

            return view;
        }
    }
    #endregion Frag_EventCalendar_DialogDetail

    #region Adapter_Calendar
    /// <summary>
    /// Supplies one cell per date string in the static dayString list. Each string is a yyyy-MM-dd
    /// value covering whole weeks, from the previous month's tail to the next month's head.
    /// </summary>
    public class Adapter_Calendar : BaseAdapter
	{
		private Android.Content.Context context;
		private Java.Util.Calendar month;
		public Java.Util.GregorianCalendar pmonth;
		public Java.Util.GregorianCalendar pmonthmaxset;
		private Java.Util.GregorianCalendar selectedDate;
		private int firstDay;
		private int maxWeeknumber;
		private int maxP;
		private int calMaxP;
		private int mnthlength;
		private string itemvalue, curentDateString;
		private Java.Text.DateFormat df;
		/// <summary>
		/// Static, so Frag_EventCalendar reads cell dates by position directly from this list. Each
		/// new adapter instance resets it.
		/// </summary>
		public static List<string> dayString;
		private int heightLayout;
		private List<EventCalendarModel> eventModels;
		private Drawable eventDay, eventDayCurrent, eventDayNormal;

		public Adapter_Calendar(Android.Content.Context c, Java.Util.GregorianCalendar monthCalendar
			, int hLayout , List<EventCalendarModel> eventMs)
		{
			dayString = new List<string>();
			Java.Util.Locale.Default = Java.Util.Locale.Us;
			month = monthCalendar;
			// Captures the calendar's current date before the day is forced to 1. This becomes
			// curentDateString, the cell that gets the current-day highlight.
			selectedDate = (Java.Util.GregorianCalendar)monthCalendar.Clone();
			this.context = c;
			month.Set(Java.Util.CalendarField.DayOfMonth, 1);
			this.df = new Java.Text.SimpleDateFormat("yyyy-MM-dd", Java.Util.Locale.Us);
			this.curentDateString = df.Format(selectedDate.Time);
			this.heightLayout = hLayout;
			this.eventModels = eventMs;
			RefreshDays();

			this.eventDay = HelperCommons.GetDrawable(c, Resource.Drawable.cal_box_event_day);
			this.eventDayCurrent = HelperCommons.GetDrawable(c, Resource.Drawable.cal_box_event_day_current);
			this.eventDayNormal = HelperCommons.GetDrawable(c, Resource.Drawable.cal_box_gray);
		}

		public void SetItems(List<EventCalendarModel> items)
		{
			this.eventModels = items;
		}

		public override int Count
		{
			get { return dayString.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return dayString[position];
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		// create a new view for each item referenced by the Adapter
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ViewHolderCalendar holder = null;
			View vi = convertView;
			if (convertView == null)
			{
				vi = ((Android.Views.LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService)).Inflate(Resource.Layout.item_calendar, null);
				holder = new ViewHolderCalendar();
				holder.Date = HelperControll.FindTextView(vi, Resource.Id.txtDate);
				holder.DateBackground = HelperControll.FindView(vi, Resource.Id.dateBackground);
				vi.Tag = holder;
			}
			else
			{
				holder = (ViewHolderCalendar)vi.Tag;
			}

			vi.SetMinimumHeight(heightLayout / maxWeeknumber);

			var gridvalue = dayString[position].Split('-')[2].TrimStart('0');
			var selectedGridDate = dayString[position];

			if (selectedGridDate.Length == 1)
			{
				selectedGridDate = "0" + selectedGridDate;
			}
			var curMonth = month.Get(Java.Util.CalendarField.Month) + 1 + "";
			if (curMonth.Length == 1)
			{
				curMonth = "0" + curMonth;
			}

			// Positions before firstDay (1-based day of week) whose day is above 1 belong to the
			// previous month. Those cells, and next-month days past position 28, are greyed and
			// not clickable. Among the current month's days, an event highlight takes priority
			// over the today highlight.
			if (int.Parse(gridvalue) > 1 && position < firstDay)
			{
				holder.Date.SetTextColor(HelperCommons.GetColor(context, Resource.Color.calendar_gray));
				holder.DateBackground.SetBackgroundResource(0);
				holder.Date.Clickable = false;
				holder.Date.Focusable = false;
			}
			else if ((int.Parse(gridvalue) < 7) && (position > 28))
			{
				holder.Date.SetTextColor(HelperCommons.GetColor(context, Resource.Color.calendar_gray));
				holder.DateBackground.SetBackgroundResource(0);
				holder.Date.Clickable = false;
				holder.Date.Focusable = false;
			}
			else if (eventModels.Any(x => x.DateString == selectedGridDate))
			{
				holder.Date.SetTextColor(HelperCommons.GetColor(context, Resource.Color.calendar_text_select));
				HelperCommons.SetBackgroundDrawable(holder.DateBackground, eventDay);
			}
			else if (dayString[position] == curentDateString)
			{
				holder.Date.SetTextColor(HelperCommons.GetColor(context, Resource.Color.calendar_text_select));
				HelperCommons.SetBackgroundDrawable(holder.DateBackground, eventDayCurrent);
			}
			else
			{
				holder.DateBackground.SetBackgroundResource(0);
				holder.Date.SetTextColor(HelperCommons.GetColor(context, Resource.Color.calendar_title));
			}

			holder.Date.Text = gridvalue;

			return vi;
		}
		/// <summary>
		/// Builds maxWeeknumber × 7 date strings. Example: the month starts on a Wednesday
		/// (firstDay 4) and the previous month has 31 days. Then calMaxP is 31 - 3 = 28, the start
		/// is set to the previous month's 29th, and cells 0–2 read 29, 30, 31 with the 1st in cell
		/// 3. A 5-week month gives 35 cells.
		/// </summary>
		public void RefreshDays()
		{
			eventModels.Clear();
			dayString.Clear();
			Java.Util.Locale.Default = Java.Util.Locale.Us;
			pmonth = (Java.Util.GregorianCalendar)month.Clone();
			// month start day. ie; sun, mon, etc
			firstDay = month.Get(Java.Util.CalendarField.DayOfWeek);
			// finding number of weeks in current month.
			maxWeeknumber = month.GetActualMaximum(Java.Util.CalendarField.WeekOfMonth);
			// allocating maximum row number for the gridview.
			mnthlength = maxWeeknumber * 7;
			// allocating maximum day number for the gridview
			maxP = GetMaxP();
			// pmonth now holds the previous month, set by GetMaxP, so pmonthmaxset starts there.
			// Setting its day to calMaxP + 1 leaves exactly firstDay - 1 leading days.
			calMaxP = maxP - (firstDay - 1);
			/**
             * Calendar instance for getting a complete gridview including the three
             * month's (previous,current,next) dates.
             */
			pmonthmaxset = (Java.Util.GregorianCalendar)pmonth.Clone();
			/**
             * setting the start date as previous month's required date.
             */
			pmonthmaxset.Set(Java.Util.CalendarField.DayOfMonth, calMaxP + 1);

			/**
			 * filling calendar gridview.
			 */
			for (int n = 0; n < mnthlength; n++)
			{
				itemvalue = df.Format(pmonthmaxset.Time);
				pmonthmaxset.Add(Java.Util.CalendarField.DayOfMonth, 1);
				dayString.Add(itemvalue);
			}
		}
		/// <summary>
		/// Moves pmonth to the previous month, wrapping from January to December of the prior year.
		/// Returns that month's length in days, which is the last leading day shown in the grid.
		/// </summary>
		private int GetMaxP()
		{
			int maxP;
			if (month.Get(Java.Util.CalendarField.Month) == month
					.GetActualMinimum(Java.Util.CalendarField.Month))
			{
				pmonth.Set((month.Get(Java.Util.CalendarField.Year) - 1),
						month.GetActualMaximum(Java.Util.CalendarField.Month), 1);
			}
			else
			{
				pmonth.Set(Java.Util.CalendarField.Month,
						month.Get(Java.Util.CalendarField.Month) - 1);
			}
			maxP = pmonth.GetActualMaximum(Java.Util.CalendarField.DayOfMonth);

			return maxP;
		}
	}
	#endregion Adapter_Calendar

	#region ViewHolderCalendar
	public class ViewHolderCalendar : Java.Lang.Object
	{
		public TextView Date { get; set; }
		public View DateBackground { get; set; }
	}
	#endregion ViewHolderCalendar

	#region Adapter_Event
	/// <summary>
	/// Keeps its own sorted copy of the events, so clearing or reordering it does not touch the
	/// caller's list.
	/// </summary>
	public class Adapter_Event : BaseAdapter<EventCalendarModel>
	{
		List<EventCalendarModel> items;
		FragmentActivity context;
		public Adapter_Event(FragmentActivity context, List<EventCalendarModel> items) : base()
		{
            this.items = items.OrderBy(x => x.StartDate).ToList();
			this.context = context;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ViewHolderEvent holder = null;
			View view = convertView;
			
			if (view == null)
			{
				view = ((LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService)).Inflate(Resource.Layout.item_event, parent, false);
                holder = new ViewHolderEvent();
                holder.Day = HelperControll.FindTextView(view, Resource.Id.txtDay);
                holder.Month = HelperControll.FindTextView(view, Resource.Id.txtMonth);
                holder.Time = HelperControll.FindTextView(view, Resource.Id.txtTime);
                holder.EventName = HelperControll.FindTextView(view, Resource.Id.txtEventName);
                holder.Place = HelperControll.FindTextView(view, Resource.Id.txtPlace);
                view.Tag = holder;
            }
			else
			{
				holder = (ViewHolderEvent)view.Tag;
			}
			
			var item = items[position];

			holder.Day.Text = item.DayString;
			holder.Month.Text = item.MothString;
            holder.Time.Text = item.TimeString;
            holder.EventName.Text = item.EventName;
			holder.Place.Text = item.Place;
			return view;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override EventCalendarModel this[int position]
		{
			get { return items[position]; }
		}

		/// <summary>
		/// Empties only this adapter's copy and redraws the list. SetData then replaces it with a
		/// freshly sorted copy.
		/// </summary>
		public void Clear()
		{
			items.Clear();
			this.NotifyDataSetChanged();
		}

		public void SetData(List<EventCalendarModel> items)
		{
            this.items = items.OrderBy(x => x.StartDate).ToList();
			this.NotifyDataSetChanged();
		}
	}

	public class ViewHolderEvent : Java.Lang.Object
	{
		public TextView Day { get; set; }
		public TextView Month { get; set; }
		public TextView Time { get; set; }
		public TextView EventName { get; set; }
		public TextView Place { get; set; }
	}
	#endregion Adapter_Event
}
