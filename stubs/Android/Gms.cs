// Stand-in for Google Play Services (Xamarin.GooglePlayServices.Maps, .Location, .Gcm, .Iid, .Basement/Base):
// a map fragment whose GoogleMap keeps its markers and camera (the device shows them), the device's location as
// the last location, GCM whose token the device makes and whose pushes the device delivers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.Gms.Common
{
    public sealed class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    /// <summary>The device has Play Services.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Returns Success for any context, where Play Services gives an error code, such as for a
        /// missing or outdated service, when the device lacks it.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        /// <summary>
        /// False for every code, where Play Services answers true for errors the user can fix, such
        /// as a missing or outdated service.
        /// </summary>
        public bool IsUserResolvableError(int errorCode)
        {
            return false;
        }

        public string GetErrorString(int errorCode)
        {
            return errorCode == ConnectionResult.Success ? "SUCCESS" : "UNKNOWN_ERROR_CODE(" + errorCode + ")";
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public sealed class Api : Java.Lang.Object
    {
    }

    /// <summary>Connects at once (the services are on the device).</summary>
    public class GoogleApiClient : Java.Lang.Object
    {
        readonly IConnectionCallbacks callbacks;

        GoogleApiClient(IConnectionCallbacks callbacks)
        {
            this.callbacks = callbacks;
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (IsConnected)
            {
                return;
            }
            IsConnected = true;
            if (callbacks != null)
            {
                UiLoop.Post(() => { if (IsConnected) callbacks.OnConnected(null); });
            }
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public interface IConnectionCallbacks : Java.Lang.IJavaObject
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener : Java.Lang.IJavaObject
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            readonly IConnectionCallbacks callbacks;

            /// <summary>
            /// The failure listener is dropped, since Connect in this stub never fails; a real
            /// client reports failed connections to it.
            /// </summary>
            public Builder(Context context, IConnectionCallbacks connectedListener, IOnConnectionFailedListener connectionFailedListener)
            {
                callbacks = connectedListener;
            }

            public Builder AddApi(Api api)
            {
                // The API is ignored here; a real client connects only the APIs added to it.
                return this;
            }

            public GoogleApiClient Build()
            {
                return new GoogleApiClient(callbacks);
            }
        }
    }
}

namespace Android.Gms.Location
{
    public interface ILocationListener : Java.Lang.IJavaObject
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public class LocationRequest : Java.Lang.Object
    {
    }

    public interface IFusedLocationProviderApi : Java.Lang.IJavaObject
    {
        Android.Locations.Location GetLastLocation(Android.Gms.Common.Apis.GoogleApiClient client);
    }

    public static class LocationServices
    {
        public static Android.Gms.Common.Apis.Api API { get; } = new Android.Gms.Common.Apis.Api();

        public static IFusedLocationProviderApi FusedLocationApi { get; } = new Fused();

        sealed class Fused : Java.Lang.Object, IFusedLocationProviderApi
        {
            /// <summary>The device's location.</summary>
            public Android.Locations.Location GetLastLocation(Android.Gms.Common.Apis.GoogleApiClient client)
            {
                if (!client.IsConnected)
                {
                    // Play Services throws Java's IllegalStateException here, not a .NET
                    // InvalidOperationException, so a catch written for the Java type would not
                    // see this one.
                    throw new InvalidOperationException("GoogleApiClient is not connected yet.");
                }
                // A location is always returned, while Play Services may return null when it knows
                // no recent location.
                return new Android.Locations.Location { Latitude = Phone.Latitude, Longitude = Phone.Longitude };
            }
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
    }

    public class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position { get; private set; }
        internal string Title { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        /// <summary>
        /// The snippet and the draggable flag are ignored here, unlike the Maps library, which
        /// shows the snippet in the info window and lets the user drag the marker.
        /// </summary>
        public MarkerOptions SetSnippet(string snippet) { return this; }
        public MarkerOptions Draggable(bool draggable) { return this; }
    }

    public sealed class Marker : Java.Lang.Object
    {
        readonly Android.Gms.Maps.GoogleMap map;

        internal Marker(Android.Gms.Maps.GoogleMap map, MarkerOptions options)
        {
            this.map = map;
            Position = options.Position;
            Title = options.Title;
        }

        public LatLng Position { get; private set; }
        internal string Title { get; private set; }

        /// <summary>
        /// Does nothing, where the Maps library opens the marker's info window.
        /// </summary>
        public void ShowInfoWindow() { }

        public void Remove() { map.markers.Remove(this); }
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback : Java.Lang.IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; private set; }
        internal float Zoom { get; private set; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
        {
            return new CameraUpdate(latLng, zoom);
        }

    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; }
        public bool CompassEnabled { get; set; }
    }

    /// <summary>Keeps its markers and camera; the device lists them with the screen.</summary>
    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        internal readonly List<Marker> markers = new List<Marker>();

        internal GoogleMap()
        {
        }

        public int MapType { get; set; }

        public UiSettings UiSettings { get; } = new UiSettings();

        internal LatLng CameraTarget { get; private set; }

        internal float CameraZoom { get; private set; }

        internal IList<Marker> Markers { get { return markers.ToList(); } }

        public event EventHandler<MapLongClickEventArgs> MapLongClick;

        public event EventHandler<MarkerDragEndEventArgs> MarkerDragEnd;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            markers.Add(marker);
            return marker;
        }

        public void MoveCamera(CameraUpdate update)
        {
            CameraTarget = update.Target;
            CameraZoom = update.Zoom;
        }

        /// <summary>A long press on the map: the device makes none.</summary>
        public class MapLongClickEventArgs : EventArgs
        {
            MapLongClickEventArgs() { }
            public LatLng Point { get; private set; }
        }

        /// <summary>A marker dragged: the device drags none.</summary>
        public class MarkerDragEndEventArgs : EventArgs
        {
            MarkerDragEndEventArgs() { }
            public Marker Marker { get; private set; }
        }
    }

    /// <summary>The view a map fragment shows: the device prints its map.</summary>
    sealed class MapView : Android.Widget.FrameLayout
    {
        internal MapView(Context context, GoogleMap map) : base(context)
        {
            Map = map;
        }

        public GoogleMap Map { get; private set; }
    }

    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        readonly GoogleMap map = new GoogleMap();
        readonly List<IOnMapReadyCallback> waiting = new List<IOnMapReadyCallback>();

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return new MapView(inflater.Context, map);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            var callbacks = waiting.ToList();
            waiting.Clear();
            foreach (var callback in callbacks)
            {
                UiLoop.Post(() => callback.OnMapReady(map));
            }
        }

        /// <summary>OnMapReady comes once the fragment's view is made.</summary>
        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            if (View != null)
            {
                UiLoop.Post(() => callback.OnMapReady(map));
            }
            else
            {
                waiting.Add(callback);
            }
        }
    }
}

namespace Android.Gms.Gcm
{
    public sealed class GoogleCloudMessaging : Java.Lang.Object
    {
        public const string InstanceIdScope = "GCM";
    }

    public class GcmPubSub : Java.Lang.Object
    {
        /// <summary>
        /// Returns a new object on each call, where Play Services hands back one shared instance.
        /// </summary>
        public static GcmPubSub GetInstance(Context context)
        {
            return new GcmPubSub();
        }

        /// <summary>Topics are GCM's side: nothing comes back to the app.</summary>
        public void Subscribe(string registrationToken, string topic, Bundle extras)
        {
        }
    }

    /// <summary>The device delivers each push to OnMessageReceived on a worker thread.</summary>
    public abstract class GcmListenerService : Android.App.Service
    {
        public virtual void OnMessageReceived(string from, Bundle data)
        {
        }
    }
}

namespace Android.Gms.Iid
{
    public class InstanceID : Java.Lang.Object
    {
        public static InstanceID GetInstance(Context context)
        {
            return new InstanceID();
        }

        /// <summary>The token the device's GCM made; as in Play Services, not on the main thread (IOException).</summary>
        public string GetToken(string authorizedEntity, string scope, Bundle options)
        {
            if (UiLoop.IsUiThread)
            {
                throw new Java.IO.IOException();
            }
            return Phone.GcmToken;
        }
    }

    public abstract class InstanceIDListenerService : Android.App.Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}
