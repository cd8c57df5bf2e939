// Stand-in for Unity's WebCamDevice: a camera's name and which way it faces.
namespace UnityEngine
{
	public struct WebCamDevice
	{
		readonly string deviceName;
		readonly bool frontFacing;

		internal WebCamDevice(string name, bool isFrontFacing)
		{
			deviceName = name;
			frontFacing = isFrontFacing;
		}

		public string name
		{
			get { return deviceName; }
		}

		public bool isFrontFacing
		{
			get { return frontFacing; }
		}
	}
}
