// Stand-in for the Android Java class com.dorrorix.AndroidPlugin: saving a video to the gallery is logged and reported as
// done when the video file is there.
using UnityEngine;

namespace com.dorrorix
{
	[AndroidJavaStandIn("com.dorrorix.AndroidPlugin")]
	public class AndroidPlugin
	{
		static AndroidPlugin current;

		public static AndroidPlugin instance()
		{
			if (current == null)
				current = new AndroidPlugin();
			return current;
		}

		public bool saveVideoToGallery(string path, string folderName, string fileName)
		{
			Debug.Log("AndroidPlugin(java).saveVideoToGallery: " + path + " to " + folderName + "/" + fileName);
			return System.IO.File.Exists(path);
		}
	}
}
