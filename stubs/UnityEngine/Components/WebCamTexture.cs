// Stand-in for Unity's WebCamTexture: one back and one front fake camera; playing, pausing and stopping are only held as state.
namespace UnityEngine
{
	public class WebCamTexture : Texture
	{
		static readonly WebCamDevice[] fakeDevices =
		{
			new WebCamDevice("Camera 0", false),
			new WebCamDevice("Camera 1", true),
		};

		readonly string device;

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			device = deviceName;
			texWidth = requestedWidth;
			texHeight = requestedHeight;
		}

		public static WebCamDevice[] devices
		{
			get { return (WebCamDevice[])fakeDevices.Clone(); }
		}

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("WebCamTexture.Play " + device);
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("WebCamTexture.Stop " + device);
		}
	}
}
