/*
 * Keeps the list of IP capture devices behind one lock and raises the list events (insert, remove,
 * change, count, whole list) outside it, while InternalPrenotifyCountChanged is raised inside the
 * lock just before each structural change. Discovery runs on a worker task: one WS-Discovery probe
 * is multicast, the answers gathered for three seconds are merged into the list through
 * AddOrUpdate, and then every ONVIF camera in the list is asked for its information in turn.
 * PersistTo and InitFromPersistency write and read the devices with user settings plus the default
 * capture camera's path; reading replaces the whole list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Renmevik.Component.Media;
using Renmevik.Component.ReporterLib;
using Renmevik.Network.Onvif;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// The list of IP capture devices: ONVIF cameras, found by WS-Discovery or added by hand, and
	/// RTSP feeds added by hand. Discovered cameras are merged by endpoint reference (or by the
	/// fixed address of a camera added by hand), then asked for their information. The user
	/// settings of the devices are persisted as XML.
	/// </summary>
	public class IPCaptureDeviceEnumerator : ICaptureDeviceEnumerator, IIPCaptureDeviceEnumerator, IIPCaptureDeviceEnumeratorInternals, ICameraList
	{
		#region constants

		private const string DEVICES_ELEMENT_NAME = "IPCaptureDevices";
		private const string CAMERA_ELEMENT_NAME = "Camera";
		private const string RTSPFEED_ELEMENT_NAME = "RTSPFeed";
		private const string CAPTUREDEFAULTCAMERA_ELEMENT_NAME = "CaptureDefaultCamera";

		/// <summary>
		/// The probe is sent to this multicast group and port, and answers are awaited for
		/// DISCOVERY_DURATION_MS after it.
		/// </summary>
		private const string DISCOVERY_ADDRESS = "239.255.255.250";
		private const int DISCOVERY_PORT = 3702;
		private const int DISCOVERY_DURATION_MS = 3000;
		/// <summary>
		/// The {0} placeholder receives a new GUID for each probe, giving every probe its own
		/// message id.
		/// </summary>
		private const string DISCOVERY_PROBE =
			"<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
			"<e:Envelope xmlns:e=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:w=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" " +
			"xmlns:d=\"http://schemas.xmlsoap.org/ws/2005/04/discovery\" xmlns:dn=\"http://www.onvif.org/ver10/network/wsdl\">" +
			"<e:Header><w:MessageID>uuid:{0}</w:MessageID><w:To e:mustUnderstand=\"true\">urn:schemas-xmlsoap-org:ws:2005:04:discovery</w:To>" +
			"<w:Action e:mustUnderstand=\"true\">http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe</w:Action></e:Header>" +
			"<e:Body><d:Probe><d:Types>dn:NetworkVideoTransmitter</d:Types></d:Probe></e:Body></e:Envelope>";

		#endregion

		#region ICaptureDeviceEnumerator

		/// <summary>
		/// A copy of the current list.
		/// </summary>
		public List<ICaptureDevice> CaptureDevices
		{
			get
			{
				lock (m_lock)
				{
					// Callers get a snapshot they can iterate while the list keeps changing.
					return new List<ICaptureDevice>(m_devices);
				}
			}
		}

		public event CaptureDeviceListChangedHandler CaptureDeviceListChanged;

		#endregion

		#region IIPCaptureDeviceEnumerator

		public bool IsRefreshing()
		{
			return m_isRefreshing;
		}

		public ICaptureDevice AddNewEmpty(IPCaptureDeviceType type = IPCaptureDeviceType.OnVifCamera)
		{
			IIPCaptureDevice device;
			// Both RTSP types give a feed named by a new GUID string; any other type, the default
			// included, gives an empty ONVIF camera.
			if (type == IPCaptureDeviceType.RTSPFeed || type == IPCaptureDeviceType.RTSP)
			{
				device = new RTSPFeedImp(Guid.NewGuid().ToString());
			}
			else
			{
				device = new IPCameraImp();
			}
			device.ComponentLogger = ComponentLogger;
			Insert(device);
			return device;
		}

		/// <summary>
		/// Returns false when a discovery is already running.
		/// </summary>
		public bool DiscoverOnVifCamerasAsync()
		{
			// Test and set under the lock, so two callers cannot both start a discovery.
			lock (m_lock)
			{
				if (m_isRefreshing)
				{
					return false;
				}
				m_isRefreshing = true;
			}
			RaiseStateChanged();

			Task.Run(async () =>
			{
				try
				{
					// Each answer is turned into a camera on its own, so one bad answer is logged
					// and skipped without ending the loop.
					foreach (ONVIFDiscoveryDatagramParser datagram in await ProbeAsync())
					{
						Camera camera;
						try
						{
							camera = Camera.CreateFromDiscoveryDatagram(datagram);
						}
						catch (Exception e)
						{
							LogHelper.LogException(ComponentLogger, "IPCAMERA - discovery answer skipped", e, 0);
							continue;
						}
						// An existing camera keeps its entry and takes the new transport
						// addresses; otherwise the camera is inserted.
						AddOrUpdate(camera.EndPointAddrRef, camera, old => camera.MergeTransportAddressTo(old));
					}

					// A snapshot is used because the info calls are awaited and the lock is not
					// held across them; cameras added by hand are asked too.
					foreach (IIPCaptureDevice device in CopyToArray())
					{
						IPCameraImp camera = device as IPCameraImp;
						if (camera != null)
						{
							await camera.GetCameraInfoAsync();
							RaiseItemChanged(camera);
						}
					}
				}
				catch (Exception e)
				{
					LogHelper.LogException(ComponentLogger, "IPCAMERA - discovery failed", e, 0);
				}
				finally
				{
					// Reached on success and failure alike, so a discovery that started reports
					// StateChanged true and then false.
					m_isRefreshing = false;
					RaiseStateChanged();
				}
			});
			return true;
		}

		/// <summary>
		/// Only ONVIF cameras can be discovered; RTSP feeds are added by hand.
		/// </summary>
		public void DiscoverStreamingDevicesAsync(IPCaptureDeviceType types)
		{
			// The result of the discovery call is dropped, so a request while one is running is
			// ignored without notice.
			if ((types & IPCaptureDeviceType.OnVifCamera) != 0)
			{
				DiscoverOnVifCamerasAsync();
			}
		}

		public ICaptureDevice LookupByPath(string cameraPath)
		{
			lock (m_lock)
			{
				// The first device with that path, or null.
				return m_devices.Find(device => device.Path == cameraPath);
			}
		}

		public ICaptureDevice LookupByIndex(int index)
		{
			lock (m_lock)
			{
				return (index >= 0 && index < m_devices.Count) ? m_devices[index] : null;
			}
		}

		public int Count
		{
			get
			{
				lock (m_lock)
				{
					return m_devices.Count;
				}
			}
		}

		public ICaptureDevice CaptureDefaultCamera
		{
			get
			{
				return m_captureDefaultCamera;
			}
			set
			{
				// Listeners hear only real changes; setting the same camera again raises nothing.
				if (m_captureDefaultCamera != value)
				{
					m_captureDefaultCamera = value;
					CaptureDefaultCameraChanged?.Invoke();
				}
			}
		}

		public bool Forget(int index)
		{
			IIPCaptureDevice device;
			lock (m_lock)
			{
				if (index < 0 || index >= m_devices.Count)
				{
					return false;
				}
				// Raised while holding the lock and before the removal, so internal listeners
				// still see the old count; the public events follow outside the lock.
				InternalPrenotifyCountChanged?.Invoke();
				device = m_devices[index];
				m_devices.RemoveAt(index);
			}
			ItemRemoved?.Invoke(index);
			RaiseCountChanged();
			// Forgetting the default capture camera clears it, which raises
			// CaptureDefaultCameraChanged.
			if (device == m_captureDefaultCamera)
			{
				CaptureDefaultCamera = null;
			}
			return true;
		}

		public ICaptureDevice[] CopyToArray()
		{
			lock (m_lock)
			{
				return m_devices.ToArray();
			}
		}

		/// <summary>
		/// Writes the devices that hold user settings, and the path of the default capture camera.
		/// </summary>
		public void PersistTo(XmlWriter writer)
		{
			writer.WriteStartElement(DEVICES_ELEMENT_NAME);
			foreach (IIPCaptureDevice device in CopyToArray())
			{
				// Devices for which HasPersistableInfo is false are not written, so they are
				// missing after InitFromPersistency.
				if (device.HasPersistableInfo())
				{
					device.WriteXml(writer);
				}
			}
			if (m_captureDefaultCamera != null && m_captureDefaultCamera.Path != null)
			{
				writer.WriteElementString(CAPTUREDEFAULTCAMERA_ELEMENT_NAME, m_captureDefaultCamera.Path);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Replaces the list with the devices read back.
		/// </summary>
		public void InitFromPersistency(XmlReader reader)
		{
			List<IIPCaptureDevice> devices = new List<IIPCaptureDevice>();
			string defaultCameraPath = null;

			reader.MoveToContent();
			// An empty element has no end tag, so the loop and ReadEndElement run only when it has
			// content.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement(DEVICES_ELEMENT_NAME);
			if (!isEmpty)
			{
				while (reader.MoveToContent() == XmlNodeType.Element)
				{
					IIPCaptureDevice device = null;
					if (reader.IsStartElement(CAMERA_ELEMENT_NAME))
					{
						device = new IPCameraImp();
					}
					else if (reader.IsStartElement(RTSPFEED_ELEMENT_NAME))
					{
						device = new RTSPFeedImp();
					}
					else if (reader.IsStartElement(CAPTUREDEFAULTCAMERA_ELEMENT_NAME))
					{
						// ReadElementContentAsString moves past the element, so the loop resumes
						// at the next sibling; the path is resolved only after the new list is in
						// place.
						defaultCameraPath = reader.ReadElementContentAsString();
						continue;
					}
					else
					{
						// Elements of any other name are skipped whole, so they do not stop the
						// reading.
						reader.Skip();
						continue;
					}
					device.ComponentLogger = ComponentLogger;
					device.ReadXmlEmbedded(reader);
					devices.Add(device);
				}
				reader.ReadEndElement();
			}

			lock (m_lock)
			{
				// The whole list is swapped in one step, so only ListChanged and
				// CaptureDeviceListChanged are raised, with no per-item events.
				InternalPrenotifyCountChanged?.Invoke();
				m_devices = devices;
			}
			ListChanged?.Invoke();
			CaptureDeviceListChanged?.Invoke();
			// A stored path that matches no device leaves no default camera.
			CaptureDefaultCamera = (defaultCameraPath != null) ? LookupByPath(defaultCameraPath) : null;
		}

		public IComponentLogger ComponentLogger { get; set; }

		public event Action ListChanged;
		public event Action<int> ItemChanged;
		public event Action<int> ItemInserted;
		public event Action<int> ItemRemoved;
		public event Action CountChanged;
		public event Action<bool> StateChanged;
		public event Action CaptureDefaultCameraChanged;

		#endregion

		#region IIPCaptureDeviceEnumeratorInternals

		/// <summary>
		/// Exposed so that other code can hold the same lock that guards the list.
		/// </summary>
		public object InternalLock
		{
			get { return m_lock; }
		}

		public event Action InternalPrenotifyCountChanged;

		#endregion

		#region ICameraList

		/// <summary>
		/// The camera held under cameraId is the one with that endpoint reference or, for a camera
		/// added by hand, the one whose fixed address is the host of one of newCam's addresses.
		/// </summary>
		public void AddOrUpdate(string cameraId, Camera newCam, Action<Camera> updateOld)
		{
			IPCameraImp oldCam;
			lock (m_lock)
			{
				// The endpoint reference is tried first, then a hand-added camera whose fixed
				// address host matches one of newCam's addresses; updateOld runs while the lock is
				// held.
				oldCam = (IPCameraImp)m_devices.Find(device => device is IPCameraImp && ((IPCameraImp)device).EndPointAddrRef == cameraId)
					?? (IPCameraImp)m_devices.Find(device => device is IPCameraImp && ((IPCameraImp)device).HasIPFixedAddressHostSameAsEndpointOf(newCam));
				if (oldCam != null)
				{
					updateOld(oldCam);
				}
			}
			if (oldCam != null)
			{
				RaiseItemChanged(oldCam);
			}
			else
			{
				// With no match, a new IPCameraImp built from newCam is appended.
				Insert(IPCameraImp.CreateFromOnvifCamera(newCam, ComponentLogger));
			}
		}

		#endregion

		#region private

		private void Insert(IIPCaptureDevice device)
		{
			int index;
			lock (m_lock)
			{
				InternalPrenotifyCountChanged?.Invoke();
				m_devices.Add(device);
				// The index is read under the lock, so it is this device's position even if
				// another insert follows.
				index = m_devices.Count - 1;
			}
			ItemInserted?.Invoke(index);
			RaiseCountChanged();
		}

		private void RaiseCountChanged()
		{
			CountChanged?.Invoke();
			CaptureDeviceListChanged?.Invoke();
		}

		private void RaiseItemChanged(IIPCaptureDevice device)
		{
			int index;
			lock (m_lock)
			{
				// A device removed in the meantime gives -1 and no ItemChanged.
				index = m_devices.IndexOf(device);
			}
			if (index >= 0)
			{
				ItemChanged?.Invoke(index);
			}
		}

		private void RaiseStateChanged()
		{
			StateChanged?.Invoke(m_isRefreshing);
		}

		/// <summary>
		/// Multicasts one WS-Discovery probe for network video transmitters and collects the
		/// answers that come within the discovery duration.
		/// </summary>
		private async Task<List<ONVIFDiscoveryDatagramParser>> ProbeAsync()
		{
			List<ONVIFDiscoveryDatagramParser> answers = new List<ONVIFDiscoveryDatagramParser>();
			// Port 0 lets the system pick a free local port, which the answers come back to.
			using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
			{
				byte[] probe = Encoding.UTF8.GetBytes(string.Format(DISCOVERY_PROBE, Guid.NewGuid()));
				await client.SendAsync(probe, probe.Length, new IPEndPoint(IPAddress.Parse(DISCOVERY_ADDRESS), DISCOVERY_PORT));

				// One delay covers the whole window, so collecting stops 3000 ms after the send
				// however many answers arrive.
				Task timeout = Task.Delay(DISCOVERY_DURATION_MS);
				while (true)
				{
					Task<UdpReceiveResult> receive = client.ReceiveAsync();
					// When the timeout wins, the pending receive is abandoned and the client is
					// disposed on leaving the using block.
					if (await Task.WhenAny(receive, timeout) == timeout)
					{
						break;
					}
					try
					{
						// Only FormatException is handled per answer; any other error ends the
						// probe and reaches the discovery's catch.
						answers.Add(new ONVIFDiscoveryDatagramParser((await receive).Buffer));
					}
					catch (FormatException e)
					{
						LogHelper.LogException(ComponentLogger, "IPCAMERA - discovery answer not understood", e, 0);
					}
				}
			}
			return answers;
		}

		private readonly object m_lock = new object();
		/// <summary>
		/// Read and changed only under m_lock; InitFromPersistency replaces it whole.
		/// </summary>
		private List<IIPCaptureDevice> m_devices = new List<IIPCaptureDevice>();
		private ICaptureDevice m_captureDefaultCamera;
		private bool m_isRefreshing;

		#endregion
	}
}
