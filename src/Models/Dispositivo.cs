/*
 * Describes a device by name, capabilities, availability and a last-connection stamp from
 * SDateParser.ToUnixDateTime. ToMap flattens it into a dictionary with the keys name,
 * capabilities, app_libera and last_connection_utc.
 */
using Newtonsoft.Json;
using FenneMex.Utils;
using System;
using System.Collections.Generic;

namespace FenneMex.Models
{
	public class Dispositivo
	{

		public string DeviceName { get; private set; }
		public SCapabilities DeviceCapabilities { get; private set; }
		public bool DeviceAvailable { get; private set; }

		public int LastConnection { get; set; }

		/// <summary>
		/// Takes the name of the device the app runs on from Xamarin.Essentials DeviceInfo, and the
		/// capabilities from SCapabilities.GetCapabilitiesGdprSignaturePhoto.
		/// </summary>
		public Dispositivo(bool isAvailable)
		{
			DeviceName = Xamarin.Essentials.DeviceInfo.Name;
			DeviceCapabilities = SCapabilities.GetCapabilitiesGdprSignaturePhoto();
			DeviceAvailable = isAvailable;
			// Both constructors stamp the current UTC time. Of the four values, only
			// LastConnection can be changed afterwards.
			LastConnection = SDateParser.ToUnixDateTime(DateTime.UtcNow);
		}

		public Dispositivo(string deviceName, SCapabilities deviceCapabilities, bool deviceAvailable)
		{
			this.DeviceName = deviceName;
			this.DeviceCapabilities = deviceCapabilities;
			this.DeviceAvailable = deviceAvailable;
			LastConnection = SDateParser.ToUnixDateTime(DateTime.UtcNow);
		}

		public Dictionary<string, object> ToMap()
		{
			var Ret = new Dictionary<string, Object>();
			Ret.Add("name", DeviceName);
			// Capabilities go in as their number form, so DeviceCapabilities must be non-null when
			// ToMap runs.
			Ret.Add("capabilities", DeviceCapabilities.ToNumberRepresentation());
			Ret.Add("app_libera", DeviceAvailable);
			Ret.Add("last_connection_utc", LastConnection);
            return Ret;
		}
	}
}
