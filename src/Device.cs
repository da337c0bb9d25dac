/*
 * Builds and owns the live scale, camera and traffic-light objects that the settings describe, and
 * answers lookups on them by scale id and direction. ConnectAll first tears everything down
 * through DisconnectAll. It then connects a ScaleDevice on each scale's weight file, registers a
 * camera for each direction that has a camera folder, and connects each traffic light once, even
 * when several directions name it. Settings must be set before ConnectAll. Lookups read both the
 * settings and the device collections, so they only find devices made by the last ConnectAll. A
 * shared instance is exposed through Instance.
 */
using GenLib.Camera;
using GenLib.Periphery;
using GenLib.Periphery.Scale;
using GenLib.Utils;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WeighbridgeModule.Config;
using WeighbridgeModule.Config.Scale;
using WeighbridgeModule.Model.TrafficLight;
using WeighbridgeModule.Utils;

namespace WeighbridgeModule
{
    /// <summary>
    /// The scales and traffic lights that the settings describe.
    /// </summary>
    class Device
    {
        private static readonly string LogSource = "Device";
        private readonly List<ScaleDevice> _scales = new List<ScaleDevice>();
        private readonly Dictionary<string, TrafficLight> _trafficLights = new Dictionary<string, TrafficLight>();
        /// <summary>
        /// Keyed by the direction settings object itself, with reference equality since
        /// ScaleDirectionSettings defines no equality, so a camera is found only through the same
        /// settings instance that ConnectAll used.
        /// </summary>
        private readonly Dictionary<ScaleDirectionSettings, CameraDevice> _cameras = new Dictionary<ScaleDirectionSettings, CameraDevice>();

        public static Device Instance { get; } = new Device();

        public AppSettings Settings { get; set; }

        public IEnumerable<ScaleDevice> Scales => _scales;

        public void ConnectAll()
        {
            // Called first so that a second ConnectAll replaces the devices of the previous one
            // instead of adding duplicates.
            DisconnectAll();
            foreach (ScaleSettings settings in Settings.Scales)
            {
                Logger.Info(LogSource, string.Format("Connecting scale \"{0}\"...", settings.Id));
                var scale = new ScaleDevice(settings.Id, Path.Combine(Program.AppDataPath, settings.WeightFile));
                scale.Connect();
                _scales.Add(scale);

                foreach (ScaleDirectionSettings direction in new[] { settings.Inbound, settings.Outbound })
                {
                    // A direction without a camera folder gets no camera, so FindCamera returns
                    // null for it.
                    if (!string.IsNullOrEmpty(direction.CameraFolder))
                        _cameras[direction] = new CameraDevice(string.Format("{0} {1}", settings.Name, direction.Direction), Path.Combine(Program.AppDataPath, direction.CameraFolder));

                    foreach (string id in new[] { direction.IdOfTrafficLightBeforeScale, direction.IdOfTrafficLightAfterScale })
                    {
                        // Skips empty ids and ids already connected. For example, one light named
                        // as the after-light of Inbound and the before-light of Outbound is
                        // connected only once.
                        if (string.IsNullOrEmpty(id) || _trafficLights.ContainsKey(id))
                            continue;

                        var light = new TrafficLight(new TrafficLightDevice(id));
                        light.Connect();
                        _trafficLights[id] = light;
                    }
                }
            }
        }

        public void DisconnectAll()
        {
            _scales.ForEach(e => e.Disconnect());
            _scales.Clear();
            foreach (TrafficLight light in _trafficLights.Values)
            {
                light.Disconnect();
            }
            _trafficLights.Clear();
            _cameras.Clear();
        }

        public ScaleDevice FindScale(string id)
        {
            return _scales.Find(e => e.Id == id);
        }

        public TrafficLight FindTrafficLight(string id)
        {
            TrafficLight light = null;
            // A null id, as produced by an unknown scale or direction, gives null here because a
            // Dictionary lookup would throw on a null key.
            if (id != null)
                _trafficLights.TryGetValue(id, out light);
            return light;
        }

        /// <summary>
        /// The camera that watches trucks driving onto the scale in the direction; null if there is none.
        /// </summary>
        public CameraDevice FindCamera(string scaleId, ScaleDirection direction)
        {
            ScaleDirectionSettings settings = FindDirection(scaleId, direction);
            CameraDevice camera = null;
            if (settings != null)
                _cameras.TryGetValue(settings, out camera);
            return camera;
        }

        /// <summary>
        /// Lets the truck of the saved ticket off the scale: turns the light after the scale green.
        /// </summary>
        public void UpdateTrafficLightWhenTicketIsSaved(string scaleId, ScaleDirection direction)
        {
            // The null-conditional chain turns an unknown scale or direction into a null id, which
            // ends in the warning below.
            TrafficLight light = FindTrafficLight(FindDirection(scaleId, direction)?.IdOfTrafficLightAfterScale);
            if (light == null)
            {
                Logger.Warn(LogSource, string.Format("No traffic light after scale \"{0}\" ({1}).", scaleId, direction));
                return;
            }

            Logger.Info(LogSource, string.Format("Ticket saved on scale \"{0}\" ({1}): turning traffic light \"{2}\" green.", scaleId, direction, light.Id));
            // The light is switched in the background, and this method returns without waiting for
            // it.
            light.TurnGreenAsync().FireAndForget();
        }

        /// <summary>
        /// The settings of the scale for trucks driving in the direction; null if there are none.
        /// </summary>
        private ScaleDirectionSettings FindDirection(string scaleId, ScaleDirection direction)
        {
            ScaleSettings scale = Settings?.FindScale(scaleId);
            // Matches on the Direction stored in each settings object, not on which property holds
            // it, so with the defaults Inbound matches only the Inbound settings. A combined flag
            // value such as Inbound|Outbound matches neither and gives null.
            return new[] { scale?.Inbound, scale?.Outbound }.FirstOrDefault(e => e != null && e.Direction == direction);
        }
    }
}
