/*
 * Runs every event interface end to end. For each of the five source interfaces it builds a
 * ComEventSource server, gets the matching provider through Connect, subscribes handlers that
 * print their arguments, has the server call the advised sinks through Raise, and removes the
 * handlers, printing SinkCount afterwards. Per source the order is Connect, then +=, then Raise,
 * because Raise reaches only the sinks the server holds at that moment. It ends by adding one
 * handler twice and disposing that provider, printing the count before and after.
 */
namespace Example {
    using  System;
    using  PortAPILib;
    using  Stubs;
    
    /// <summary>
    /// Subscribes a handler to every event of the five sources, lets the stand-in server raise
    /// each event, then removes the handlers, and once disposes a provider with handlers on it.
    /// </summary>
    internal static class Program {
        
        private static void Main() {
            // The server answers FindConnectionPoint only for this type's GUID, so Connect must be
            // given the event interface whose [ComEventInterface] names _IComPortEvents, or the
            // first += fails.
            ComEventSource comPort = new ComEventSource(typeof(_IComPortEvents));
            // Connect creates the provider once per interface type and caches it, so a second call
            // with the same type would return this same object.
            _IComPortEvents_Event comPortEvents = comPort.Connect<_IComPortEvents_Event>();
            _IComPortEvents_OnDataReceivedEventHandler onData = (sender, numBytes, data, timestamp) => Console.WriteLine("OnDataReceived: sender {0}, {1} bytes, data {2}, at {3}", sender, numBytes, data, timestamp);
            comPortEvents.OnDataReceived += onData;
            // Raise wraps each advised sink pointer as an _IComPortEvents and calls it in cookie
            // order; with one handler added there is one call, carrying COM3, 8, true and 12.5.
            comPort.Raise<_IComPortEvents>(sink => sink.OnDataReceived("COM3", 8u, true, 12.5));
            comPortEvents.OnDataReceived -= onData;
            // The tests expect 0 here, because removing the last handler unadvises its sink and
            // the server's Unadvise drops that cookie.
            Console.WriteLine("serial port sinks after removal: {0}", comPort.SinkCount);
            
            ComEventSource device = new ComEventSource(typeof(_ISiDeviceEvents));
            _ISiDeviceEvents_Event deviceEvents = device.Connect<_ISiDeviceEvents_Event>();
            _ISiDeviceEvents_OnDeviceArrivalEventHandler onArrival = (path, devNode, devDesc) => Console.WriteLine("OnDeviceArrival: {0}, {1}, {2}", path, devNode, devDesc);
            _ISiDeviceEvents_OnDeviceRemovedEventHandler onRemoved = path => Console.WriteLine("OnDeviceRemoved: {0}", path);
            _ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler onOpenedRemoved = openedDevice => Console.WriteLine("OnOpenedDeviceRemoved: {0}", openedDevice);
            _ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler onOpenedArrival = newDevice => Console.WriteLine("OnOpenedDeviceArrival: {0}", newDevice);
            _ISiDeviceEvents_OnUploadFirmwareEventHandler onUpload = percent => Console.WriteLine("OnUploadFirmware: {0}%", percent);
            deviceEvents.OnDeviceArrival += onArrival;
            deviceEvents.OnDeviceRemoved += onRemoved;
            deviceEvents.OnOpenedDeviceRemoved += onOpenedRemoved;
            deviceEvents.OnOpenedDeviceArrival += onOpenedArrival;
            deviceEvents.OnUploadFirmware += onUpload;
            // The same SiDevice goes to both opened-device events, and the tests expect the
            // handler to receive that very instance.
            SiDevice siDevice = new SiDevice();
            // Each Raise reaches only the handler of the event it calls, so the five lines print
            // in raise order.
            device.Raise<_ISiDeviceEvents>(sink => sink.OnDeviceArrival(@"\\?\usb#vid_0403", "USB\\VID_0403\\1", "Adapter"));
            device.Raise<_ISiDeviceEvents>(sink => sink.OnDeviceRemoved(@"\\?\usb#vid_0403"));
            device.Raise<_ISiDeviceEvents>(sink => sink.OnOpenedDeviceRemoved(siDevice));
            device.Raise<_ISiDeviceEvents>(sink => sink.OnOpenedDeviceArrival(siDevice));
            device.Raise<_ISiDeviceEvents>(sink => sink.OnUploadFirmware(42.5));
            deviceEvents.OnDeviceArrival -= onArrival;
            deviceEvents.OnDeviceRemoved -= onRemoved;
            deviceEvents.OnOpenedDeviceRemoved -= onOpenedRemoved;
            deviceEvents.OnOpenedDeviceArrival -= onOpenedArrival;
            deviceEvents.OnUploadFirmware -= onUpload;
            Console.WriteLine("device sinks after removal: {0}", device.SinkCount);
            
            ComEventSource loader = new ComEventSource(typeof(_ISiLoaderEvents));
            _ISiLoaderEvents_Event loaderEvents = loader.Connect<_ISiLoaderEvents_Event>();
            _ISiLoaderEvents_OnChangeProgressEventHandler onProgress = (percent, message) => Console.WriteLine("OnChangeProgress: {0}%, {1}", percent, message);
            loaderEvents.OnChangeProgress += onProgress;
            loader.Raise<_ISiLoaderEvents>(sink => sink.OnChangeProgress(75.0, "writing flash"));
            loaderEvents.OnChangeProgress -= onProgress;
            Console.WriteLine("loader sinks after removal: {0}", loader.SinkCount);
            
            ComEventSource elm327 = new ComEventSource(typeof(_IELM327Events));
            _IELM327Events_Event elm327Events = elm327.Connect<_IELM327Events_Event>();
            _IELM327Events_OnMonitorDataReceivedEventHandler onMonitor = (sender, timestamp) => Console.WriteLine("OnMonitorDataReceived: sender {0}, at {1}", sender, timestamp);
            elm327Events.OnMonitorDataReceived += onMonitor;
            elm327.Raise<_IELM327Events>(sink => sink.OnMonitorDataReceived("ELM327", 3.25));
            elm327Events.OnMonitorDataReceived -= onMonitor;
            Console.WriteLine("ELM327 sinks after removal: {0}", elm327.SinkCount);
            
            ComEventSource oneWire = new ComEventSource(typeof(_I1WireEvents));
            _I1WireEvents_Event oneWireEvents = oneWire.Connect<_I1WireEvents_Event>();
            _I1WireEvents_OnDevicePresentEventHandler onPresent = sender => Console.WriteLine("OnDevicePresent: sender {0}", sender);
            oneWireEvents.OnDevicePresent += onPresent;
            oneWire.Raise<_I1WireEvents>(sink => sink.OnDevicePresent("1-Wire bus"));
            oneWireEvents.OnDevicePresent -= onPresent;
            Console.WriteLine("1-Wire sinks after removal: {0}", oneWire.SinkCount);
            
            // The same delegate is added twice; the tests expect one sink per add, so the count
            // printed before Dispose is 2.
            oneWireEvents.OnDevicePresent += onPresent;
            oneWireEvents.OnDevicePresent += onPresent;
            Console.WriteLine("1-Wire sinks before Dispose: {0}", oneWire.SinkCount);
            ((IDisposable)(oneWireEvents)).Dispose();
            // Dispose unadvises every listed sink, so this prints 0 and a later Raise would call
            // nothing.
            Console.WriteLine("1-Wire sinks after Dispose: {0}", oneWire.SinkCount);
        }
    }
}
