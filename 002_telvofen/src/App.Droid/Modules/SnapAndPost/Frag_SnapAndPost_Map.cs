/*
 * Lets the user pick a position on a Google map in one of four ways: from the device's last known
 * location, from an address chosen in an autocomplete box, by long-pressing the map, or by
 * dragging the marker. Every path sets the shared latLng field and then calls UpdateMarker, which
 * redraws the one marker, moves the camera and passes the position to the parent fragment through
 * SetLatLng. OnCreateView calls SetUpMap, which builds the location client and requests the map
 * asynchronously. OnMapReady then wires up the map gestures and calls InitMap, which seeds the
 * position from the address in Frag_SnapAndPost_Info or from the device. The location client
 * connects in OnResume and disconnects in OnPause, and OnConnected caches the last fix for later
 * GPS requests.
 */
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common.Adapters;
using Core.App.Domain;
using Core.App.Service;
using Shared.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace App.Droid.Modules.SnapAndPost
{
    public class Frag_SnapAndPost_Map : Fragment,
    IOnMapReadyCallback, Android.Gms.Location.ILocationListener, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener
    {
        View view;
        GoogleMap mMap;
        SupportMapFragment mapFragment;
        /// <summary>
        /// Receives every confirmed position through SetLatLng. When it is null, UpdateMarker still
        /// draws the marker but reports nothing.
        /// </summary>
        Frag_SnapAndPost parent;
        /// <summary>
        /// The currently selected position. It is null until one of the selection paths sets it,
        /// and UpdateMarker does nothing while it is null.
        /// </summary>
        LatLng latLng;
        MarkerOptions markerOptions;
/// <summary>
/// The only marker kept on the map. UpdateMarker removes it and adds a new one on each update.
/// </summary>
Marker marker;
        /// <summary>
        /// Last device fix, written by OnConnected, OnLocationChanged and FindMyLocation. While the
        /// client is disconnected, it keeps whatever value it held before.
        /// </summary>
        Location myLocation;
        LocationManager locationManager;
        string locationProvider;

        GoogleApiClient apiClient;
        LocationRequest locationRequest;

        /// <summary>
        /// Fallback coordinates that InitMap uses when neither the address nor the device yields a
        /// position.
        /// </summary>
        private double default_lat = 1.3498313;
        private double default_long = 103.8170285;

        ImageButton btnSearchClear;
        DelayAutoCompleteTextView txtSearch;
        AutoCompleteAddressAdapter txtSearchAdapter;

        /// <summary>
        /// Last position that InitMap resolved successfully. Switching back to address search
        /// restores it while the address is unchanged.
        /// </summary>
        LatLng default_latLng = null;

        View viewSearchBox, btnZoneAddress, btnZoneGPS;

        TextView txtSearchGPS, txtSearchAddress;

        /// <summary>
        /// Parameterless constructor used when the system recreates the fragment. In that case
        /// parent is looked up in OnCreateView instead.
        /// </summary>
        public Frag_SnapAndPost_Map()
        {
        }

        public Frag_SnapAndPost_Map(Frag_SnapAndPost pParent)
        {
            parent = pParent;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Falls back to the fragment in content_frame. The result is null if that fragment is
            // not a Frag_SnapAndPost.
            this.parent = this.parent ?? FragmentManager.FindFragmentById(Resource.Id.content_frame) as Frag_SnapAndPost;
            // A view can have only one parent, so a view kept from an earlier call is detached
            // from its old container first.
            if (view != null)
            {
                var parent = (ViewGroup)view.Parent;
                if (parent != null)
                {
                    parent.RemoveView(view);
                }
            }
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                view = inflater.Inflate(Resource.Layout.fragment_snap_post_map, null);
            }
            catch { }

            btnSearchClear = HelperControll.FindImageButton(view, Resource.Id.btnSearchClear);
            btnSearchClear.Visibility = ViewStates.Visible;
            // Clearing the text triggers TextChanged, and that handler hides this button again.
            btnSearchClear.Click += (s, a) =>
            {
                Activity.RunOnUiThread(() => { txtSearch.Text = ""; });
            };

            txtSearch = view.FindViewById<DelayAutoCompleteTextView>(Resource.Id.txtSearch);
            txtSearchAdapter = new AutoCompleteAddressAdapter(Activity);
            txtSearch.Adapter = txtSearchAdapter;
            txtSearch.SetLoadingIndicator(HelperControll.FindProgressBar(view, Resource.Id.progressbar));
            txtSearch.ItemClick += AutoCompleted_Click;

            // Keeps the clear button visible only while the search box holds text.
            txtSearch.TextChanged += (s, a) =>
            {
                Activity.RunOnUiThread(() =>
                {
                    btnSearchClear.Visibility = txtSearch.Text != "" ? ViewStates.Visible : ViewStates.Invisible;
                });
            };

            btnZoneAddress = HelperControll.FindView(view, Resource.Id.btnZoneAddress);
            btnZoneAddress.Click += Address_Search;
            txtSearchAddress = HelperControll.FindTextView(btnZoneAddress, Resource.Id.txtSearchAddress);

            btnZoneGPS = HelperControll.FindView(view, Resource.Id.btnZoneGPS);
            btnZoneGPS.Click += GPS_Search;
            txtSearchGPS = HelperControll.FindTextView(btnZoneGPS, Resource.Id.txtSearchGPS);

            viewSearchBox = HelperControll.FindView(view, Resource.Id.viewSearchBox);

            SetUpMap();
            return view;
        }

        /// <summary>
        /// Gives viewSelected the selected background and viewUnSelected the unselected one. It
        /// also swaps the label colours: with isGPSClick false the GPS label turns red and the
        /// address label white, and with true the reverse.
        /// </summary>
        void ChangeButtonSelected(View viewSelected, View viewUnSelected, bool isGPSClick = false)
        {
            Activity.RunOnUiThread(() =>
            {
                if (!isGPSClick)
                {
                    txtSearchGPS.SetTextColor(Android.Graphics.Color.Red);
                    txtSearchAddress.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    txtSearchGPS.SetTextColor(Android.Graphics.Color.White);
                    txtSearchAddress.SetTextColor(Android.Graphics.Color.Red);
                }

                HelperCommons.SetBackground(Context, viewSelected, Resource.Drawable.sp_button_selected);
                HelperCommons.SetBackground(Context, viewUnSelected, Resource.Drawable.sp_button_unselected);
            });
        }

        /// <summary>
        /// Hides the address box and switches to GPS mode. If location is enabled, it uses the last
        /// fix. Otherwise it shows the no-GPS alert, and the box reappears unless the alert is
        /// cancelled.
        /// </summary>
        void GPS_Search(Object sender, EventArgs e)
        {
            viewSearchBox.Visibility = ViewStates.Gone;
            ChangeButtonSelected(btnZoneGPS, btnZoneAddress, true);

            if (LocationHelper.CheckLocation(Activity))
            {
                var myLatLng = FindMyLocation();
                // FindMyLocation has already notified the user when it returns null, so the marker
                // is simply left where it was.
                if (myLatLng != null)
                {
                    latLng = myLatLng;
                    UpdateMarker();
                }
            }
            else
            {
                LocationHelper helper = new LocationHelper();
                helper.BuildAlertMessageNoGps(Activity);
                helper.Dismissed += (s, isCancel) =>
                {
                    viewSearchBox.Visibility = isCancel ? ViewStates.Gone : ViewStates.Visible;
                };
            }
        }

        /// <summary>
        /// The box is only Gone after GPS mode, so only the first click after GPS mode reopens it
        /// and re-runs InitMap in search mode. Further clicks just restyle the buttons.
        /// </summary>
        void Address_Search(Object sender, EventArgs e)
        {
            ChangeButtonSelected(btnZoneAddress, btnZoneGPS);
            if (viewSearchBox.Visibility == ViewStates.Gone)
            {
                viewSearchBox.Visibility = ViewStates.Visible;
                InitMap(true);
            }
        }

        private void AutoCompleted_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            // StopFilter is raised while the chosen address is written into the box and lowered
            // once the marker is updated.
            txtSearchAdapter.StopFilter = true;

            ResponseAddressGoolge address = txtSearchAdapter.itemsResult[e.Position];
            if (address == null) return;

            txtSearch.Text = address.Address;
            // The marker moves only when both coordinates are present. Otherwise only the text
            // changes.
            if (!string.IsNullOrEmpty(address.Map_Lat) && !string.IsNullOrEmpty(address.Map_Long))
            {
                // Parses the coordinates with the shared culture rather than the device's, so the
                // decimal separator is read consistently.
                latLng = new LatLng(double.Parse(address.Map_Lat, Shared.Helper.Commons.CultureInfo), double.Parse(address.Map_Long, Shared.Helper.Commons.CultureInfo));
                UpdateMarker();
            }
            txtSearchAdapter.StopFilter = false;
        }


        /// <summary>
        /// The dragged marker's final position becomes the selection. The marker is then re-created
        /// there and the camera recentred.
        /// </summary>
        void mMap_MarkerDragEnd(object sender, GoogleMap.MarkerDragEndEventArgs e)
        {
            latLng = e.Marker.Position;
            UpdateMarker();
        }

        void SetUpMap()
        {
            // The client is only built here. OnResume connects it.
            apiClient = new GoogleApiClient.Builder(Context, this, this).AddApi(LocationServices.API).Build();
            locationRequest = new LocationRequest();

            // The guard keeps repeated OnCreateView calls from adding a second map child.
            // GetMapAsync later calls back OnMapReady.
            if (mapFragment == null)
            {
                mapFragment = new SupportMapFragment();
                var fragTx = ChildFragmentManager.BeginTransaction();
                fragTx.Add(Resource.Id.map, mapFragment);
                fragTx.Commit();
                mapFragment.GetMapAsync(this);
            }

            locationManager = (LocationManager)Context.GetSystemService(Context.LocationService);

            // Picks the first enabled provider that meets fine accuracy, or an empty string when
            // there is none.
            Criteria criteria = new Criteria { Accuracy = Accuracy.Fine };

            IList<string> acceptableLocationProviders = locationManager.GetProviders(criteria, true);

            if (acceptableLocationProviders.Any())
            {
                locationProvider = acceptableLocationProviders.First();
            }
            else
            {
                locationProvider = string.Empty;
            }
        }

        void Google_MapLongClick(object sender, GoogleMap.MapLongClickEventArgs e)
        {
            latLng = e.Point;
            UpdateMarker();
        }

        /// <summary>
        /// If Frag_SnapAndPost_Info holds a non-empty address, it is geocoded by the service and
        /// element 0 is taken as latitude and element 1 as longitude. A failed geocode returns null
        /// without falling back to the device. Without an address, the device location is used.
        /// </summary>
        async Task<LatLng> CurrentPositionAsync()
        {
            if (!string.IsNullOrEmpty(Frag_SnapAndPost_Info.InfoAddress.GetStringAddress()))
            {
                var latlng = await TaskHelper.Get(ServiceHelper.Service.GetLocationFromAddressAsync(Frag_SnapAndPost_Info.InfoAddress.GetStringAddress()));
                if (latlng != null) return new LatLng(latlng[0], latlng[1]);
                else return null;
            }

            return FindMyLocation();
        }

       

        /// <summary>
        /// Refreshes the fix from the fused provider only while connected. Otherwise it uses the
        /// cached myLocation. It shows a notification and returns null when there is no fix.
        /// </summary>
        LatLng FindMyLocation()
        {
            if (apiClient.IsConnected) myLocation = LocationServices.FusedLocationApi.GetLastLocation(apiClient);

            if (myLocation == null)
            {
                HomePage.ShowNotification("Can't determine the current address. Try again in a few minutes.");
                return null;
            }

            return new LatLng(myLocation.Latitude, myLocation.Longitude);
        }

        /// <summary>
        /// Configures the map and subscribes to long-click and drag-end before InitMap, so every
        /// later user selection goes through UpdateMarker.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            if (googleMap == null) return;
            mMap = googleMap;
            mMap.MapType = GoogleMap.MapTypeNormal;
            mMap.UiSettings.ZoomControlsEnabled = true;
            mMap.UiSettings.CompassEnabled = true;

            mMap.MapLongClick += Google_MapLongClick;
            mMap.MarkerDragEnd += mMap_MarkerDragEnd;

            InitMap();
        }

        /// <summary>
        /// Nothing happens before the map is ready. When the address is unchanged, the method
        /// returns at once unless it is a search-map call with a known default_latLng; that case
        /// restores the default and then continues. Example: the first OnMapReady with an unchanged
        /// address places no marker.
        /// </summary>
        public void InitMap(bool isSearchMap = false)
        {
            if (mMap == null) return;
            if (Frag_SnapAndPost_Info.InfoAddress.AddressIsChange == false)
            {
                if (default_latLng != null && isSearchMap)
                {
                    latLng = default_latLng;
                    UpdateMarker();
                }
                else
                {
                    return;
                }
            }


            txtSearchAdapter.StopFilter = true;
            // Fills the box with the trimmed address while StopFilter is raised. The delayed
            // callback lowers it again one second later.
            txtSearch.Text = Frag_SnapAndPost_Info.InfoAddress.GetStringAddress() == null ? "" : Frag_SnapAndPost_Info.InfoAddress.GetStringAddress().Trim();

            // Runs after 1000 ms on the current thread's looper. Awaiting the lookup inside the
            // callback keeps this method from blocking.
            new Handler().PostDelayed(async () =>
            {
                txtSearchAdapter.StopFilter = false;

                var latlng = await CurrentPositionAsync();
                if (latlng != null)
                {
                    latLng = latlng;
                    // Only a successfully resolved position becomes default_latLng. The fallback
                    // coordinates never do.
                    default_latLng = latlng;
                }
                else
                {
                    HomePage.Notification_Fragment.AutoHide = true;
                    HomePage.ShowNotification("The address is temporary not located on the map.");

                    latLng = new LatLng(default_lat, default_long);
                }
                UpdateMarker();
            }, 1000);
        }

        /// <summary>
        /// Redraws a single draggable marker titled with its coordinates, for example "Lat(10.5) -
        /// Lng(20.25)". It opens the info window, zooms to level 16 on the marker and reports the
        /// position to the parent. It does nothing until the map, its fragment and latLng all
        /// exist.
        /// </summary>
        public void UpdateMarker()
        {
            if (mMap == null || mapFragment == null || latLng == null) return;
            
            if (marker != null) marker.Remove();
            
            markerOptions = new MarkerOptions().SetPosition(latLng)
                                               .SetTitle(string.Format("Lat({0}) - Lng({1})", latLng.Latitude, latLng.Longitude))
                                               .SetSnippet("(keep marker to move your position)")
                                               .Draggable(true);

            marker = mMap.AddMarker(markerOptions);
            marker.ShowInfoWindow();
            mMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(latLng, 16));
            if (parent != null) parent.SetLatLng(latLng);
        }


        /// <summary>
        /// Redraws the current selection, if any.
        /// </summary>
        public void ResetPage()
        {
            UpdateMarker();
        }


        /// <summary>
        /// Null until a position has been selected.
        /// </summary>
        public LatLng CurrentLatLng { get { return latLng; } }


      
        /// <summary>
        /// Asks the service for coordinates and returns latitude then longitude, or null when
        /// nothing is found.
        /// </summary>
        async Task<List<double>> GetLocationFromAddressAsync(string strAdress)
        {
            CoordinateClass locationResult = null;

            AddressRequest address = new AddressRequest();
            address.Address = strAdress;
            locationResult = await TaskHelper.Get(ServiceHelper.Service.GetCoordinateByAddress(address));

            if (locationResult != null) return new List<double> { locationResult.Map_lat, locationResult.Map_long };
            return null;
        }

        #region ILocationListener implementation

        public void OnLocationChanged(Android.Locations.Location location)
        {
            myLocation = location;
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Android.OS.Bundle extras)
        {
        }

        /// <summary>
        /// Caches the last fix as soon as the client connects, so a later GPS click has a value
        /// even before a fresh request. The fix can be null.
        /// </summary>
        public void OnConnected(Android.OS.Bundle connectionHint)
        {
            myLocation = LocationServices.FusedLocationApi.GetLastLocation(apiClient);
        }

        public void OnConnectionSuspended(int cause)
        {
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
        }


        #endregion

        public override void OnResume()
        {
            base.OnResume();
            // Connection is tied to the visible lifecycle. FindMyLocation reads live data only
            // between this call and OnPause.
            apiClient.Connect();
        }

        public override void OnPause()
        {
            base.OnPause();
            apiClient.Disconnect();
        }
    }
}
