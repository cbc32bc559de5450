/*
 * Serves as a base fragment for getting one image, either from a gallery chooser (request code
 * 1001) or from the camera (request code 1003). On API 23 and above, permissions are checked
 * first. If they are missing, they are requested, and OnRequestPermissionsResult resumes the same
 * flow once they are granted. The launch step creates a Picture in the picture field. The result
 * overload of OnActivityResult later completes it and hands it to the caller's refreshView
 * callback. OpenCamera reads dir, so CreateDirectoryForPictures must have assigned dir before a
 * photo is taken.
 */
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using App.Droid;
using App.Droid.Helpers;
using Java.IO;
using Java.Lang;
using Shared.UIControls;
using System;
using System.IO;

namespace App.Droid.Modules
{
    public abstract class CameraHelper : BaseFragment
    {
        /// <summary>
        /// Holds the request in flight between starting the activity and receiving its result. Each
        /// launch replaces it.
        /// </summary>
        private Picture picture;        
        private Java.IO.File dir;

        /// <summary>
        /// Returns true when context or permissions is null. Otherwise it returns false at the
        /// first permission not yet granted.
        /// </summary>
        private bool HasPermissions(Android.Content.Context context, string[] permissions)
        {
            if (context != null && permissions != null)
            {
                foreach (string permission in permissions)
                {
                    if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(context, permission) != Android.Content.PM.Permission.Granted)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Ignores cancelled results, other request codes, and gallery results without data. Only
        /// then does it update picture and call refreshView.
        /// </summary>
        protected virtual void OnActivityResult(int requestCode, int resultCode, Intent data, Action<Picture> refreshView)
        {            
            if (resultCode != (int)Android.App.Result.Ok)
            {
                return;
            }

            if (requestCode != 1003 && requestCode != 1001)
                return;

            if (requestCode == 1001 && data == null)
            {
                return;
            }

            base.OnActivityResult(requestCode, resultCode, data);
            // Make sure the request was successful
            if (resultCode == (int)Android.App.Result.Ok)
            {
                // Broadcasts a media scan of the new photo so it shows up in the device gallery.
                if (requestCode == 1003)
                {           
                    Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);             
                    Android.Net.Uri contentUri = Android.Net.Uri.FromFile(picture.File);
                    mediaScanIntent.SetData(contentUri);
                    Context.SendBroadcast(mediaScanIntent);                    
                }
                else if (requestCode == 1001)
                {
                    Android.Net.Uri u = data.Data;

                    // A gallery pick has no app folder. File is replaced only when the URI
                    // resolves to a path; otherwise it stays as it was when the chooser opened.
                    picture.Dir = null;
                    string path = HelperCommons.GetPathToImage(Context, u);
                    if (path != null)
                    {
                        picture.File = new Java.IO.File(path);
                    }
                }

                refreshView(picture);
            }
        }

        #region Function Folder

        protected virtual void OpenFolder(object sender, EventArgs eventArgs)
        {            
            // Runtime permissions exist from API 23 on. Older versions open the chooser directly.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                string[] permissions = new string[] { Manifest.Permission.ReadExternalStorage };

                if (!HasPermissions(Context, permissions))
                {
                    RequestPermissions(new string[] { Manifest.Permission.ReadExternalStorage }, 1001);
                    return;
                }

                OpenFolder();
            }
            else
            {
                OpenFolder();
            }
        }

        private void OpenFolder()
        {
            picture = new Picture();
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 1001);
        }

        #endregion
        #region Camera
        protected virtual void TakeAPicture(object sender, EventArgs eventArgs)
        {
            if ((int)Build.VERSION.SdkInt < 23)
            {
                OpenCamera();
            }
            else
            {
                OpenCameraSKD23();
            }
        }

        private void OpenCameraSKD23()
        {
            string[] permissions = new string[] { Manifest.Permission.Camera, Manifest.Permission.WriteExternalStorage };

            if (!HasPermissions(Context, permissions))
            {
                RequestPermissions(new string[] { Manifest.Permission.Camera, Manifest.Permission.WriteExternalStorage }, 1003);
                return;
            }

            OpenCamera();
        }
				
		/// <summary>
		/// Index 0 and index 1 follow the order Camera, WriteExternalStorage used in the request.
		/// The camera opens only if both are granted; a denial does nothing.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
			if (requestCode == 1003)
			{
				if (grantResults.Length > 0
						&& grantResults[0]
				== Permission.Granted
						&& grantResults[1]
				== Permission.Granted)
				{
					OpenCamera();
				}        
			}
            else if (requestCode == 1001 && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                OpenFolder();
            }
		}

		private void OpenCamera()
		{
			Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);
			picture = new Picture();
			// The GUID makes each file name unique, for example echeque_<guid>.jpg.
			picture.GuildID = System.Guid.NewGuid().ToString();

			if (!dir.Exists())
			{
				CreateDirectoryForPictures();
			}
			picture.Dir = dir;

			if ((int)Build.VERSION.SdkInt >= 24)
			{
				picture.File = new Java.IO.File(dir.Path + Java.IO.File.Separator + string.Format("echeque_{0}.jpg", picture.GuildID));
				Android.Net.Uri photoURI = FileProvider.GetUriForFile(Context, Context.PackageName + ".provider", picture.File);
				takePictureIntent.PutExtra(MediaStore.ExtraOutput, photoURI);
			}
			else
			{
				picture.File = new Java.IO.File(dir.Path + Java.IO.File.Separator + string.Format("echeque_{0}.jpg", picture.GuildID));
				takePictureIntent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(picture.File));
			}

			StartActivityForResult(takePictureIntent, 1003);
		}

        /// <summary>
        /// Returns true when at least one activity can handle the image capture intent.
        /// </summary>
        protected bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            var availableActivities = Context.PackageManager.QueryIntentActivities(
                intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;

        }

        protected void CreateDirectoryForPictures()
        {
            // Points dir at a folder named after the package inside the public Pictures directory
            // and creates it if needed.
            dir =
                new Java.IO.File(
                    Android.OS.Environment.GetExternalStoragePublicDirectory(
                        Android.OS.Environment.DirectoryPictures), Context.PackageName);

            if (!dir.Exists())
            {        
                dir.Mkdirs();
            }
        }
        #endregion
    }
}
