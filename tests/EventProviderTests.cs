/*
 * Checks the providers of all five event interfaces against ComEventSource acting as the server.
 * Each test builds a server for one source interface, gets the provider through Connect,
 * subscribes delegates and raises calls through Raise. It then asserts what the handlers received
 * and SinkCount, the number of sinks still advised. Together they expect each += to advise its own
 * sink and each -= to unadvise one, removal of an unknown handler to change nothing, Dispose to
 * unadvise every remaining sink, and a server lacking the source interface to make += throw
 * COMException.
 */
namespace Tests {
    using  System;
    using  System.Collections.Generic;
    using  System.Runtime.InteropServices;
    using  PortAPILib;
    using  Stubs;
    using  Xunit;
    
    /// <summary>
    /// Each provider is reached as the runtime reaches it, through the server's wrapper, and each
    /// event is raised by the stand-in server through the advised sinks.
    /// </summary>
    public class EventProviderTests {
        
        [Fact]
        public void SerialPortDataIsDeliveredAndConnectsAgainAfterTheLastRemoval() {
            ComEventSource source = new ComEventSource(typeof(_IComPortEvents));
            _IComPortEvents_Event events = source.Connect<_IComPortEvents_Event>();
            List<object[]> received = new List<object[]>();
            _IComPortEvents_OnDataReceivedEventHandler handler = (sender, numBytes, data, timestamp) => received.Add(new object[] { sender, numBytes, data, timestamp });
            events.OnDataReceived += handler;
            // One handler means one sink, so Raise calls it once and received[0] holds the
            // arguments in order, with the uint and the double boxed as 16u and 1.5.
            source.Raise<_IComPortEvents>(sink => sink.OnDataReceived("COM1", 16u, true, 1.5));
            Assert.Equal(new object[] { "COM1", 16u, true, 1.5 }, received[0]);
            events.OnDataReceived -= handler;
            // Removing the only handler unadvises its sink.
            Assert.Equal(0, source.SinkCount);
            source.Raise<_IComPortEvents>(sink => sink.OnDataReceived("COM1", 1u, false, 2.0));
            // With no sinks Raise loops over an empty list, so received still holds one entry.
            Assert.Single(received);
            // Adding after the last removal must advise again, as the delivery into received[1]
            // shows.
            events.OnDataReceived += handler;
            source.Raise<_IComPortEvents>(sink => sink.OnDataReceived("COM2", 4u, false, 3.0));
            Assert.Equal(new object[] { "COM2", 4u, false, 3.0 }, received[1]);
            ((IDisposable)(events)).Dispose();
            Assert.Equal(0, source.SinkCount);
        }
        
        [Fact]
        public void EachDeviceEventReachesOnlyItsOwnHandler() {
            ComEventSource source = new ComEventSource(typeof(_ISiDeviceEvents));
            _ISiDeviceEvents_Event events = source.Connect<_ISiDeviceEvents_Event>();
            List<string> received = new List<string>();
            List<CoSiDevice> devices = new List<CoSiDevice>();
            _ISiDeviceEvents_OnDeviceArrivalEventHandler onArrival = (path, devNode, devDesc) => received.Add("arrival " + path + " " + devNode + " " + devDesc);
            events.OnDeviceArrival += onArrival;
            events.OnDeviceRemoved += path => received.Add("removed " + path);
            // These handlers are inline lambdas with no kept reference, so the test cannot remove
            // them; only onArrival is stored for removal.
            events.OnOpenedDeviceRemoved += device => { received.Add("opened removed"); devices.Add(device); };
            events.OnOpenedDeviceArrival += device => { received.Add("opened arrival"); devices.Add(device); };
            events.OnUploadFirmware += percent => received.Add("upload " + percent);
            SiDevice removedDevice = new SiDevice();
            SiDevice arrivedDevice = new SiDevice();
            source.Raise<_ISiDeviceEvents>(sink => sink.OnDeviceArrival("path1", "node1", "desc1"));
            source.Raise<_ISiDeviceEvents>(sink => sink.OnDeviceRemoved("path2"));
            source.Raise<_ISiDeviceEvents>(sink => sink.OnOpenedDeviceRemoved(removedDevice));
            source.Raise<_ISiDeviceEvents>(sink => sink.OnOpenedDeviceArrival(arrivedDevice));
            // The int 50 converts to the double 50.0, which formats as "upload 50".
            source.Raise<_ISiDeviceEvents>(sink => sink.OnUploadFirmware(50));
            // Each event was raised once and produced exactly one entry, in raise order, so no
            // event reached another event's handler.
            Assert.Equal(new[] { "arrival path1 node1 desc1", "removed path2", "opened removed", "opened arrival", "upload 50" }, received);
            Assert.Same(removedDevice, devices[0]);
            Assert.Same(arrivedDevice, devices[1]);
            events.OnDeviceArrival -= onArrival;
            // Five handlers gave five sinks, and removing one leaves 4.
            Assert.Equal(4, source.SinkCount);
            received.Clear();
            source.Raise<_ISiDeviceEvents>(sink => sink.OnDeviceArrival("path3", "node3", "desc3"));
            source.Raise<_ISiDeviceEvents>(sink => sink.OnUploadFirmware(100));
            // The second arrival finds no handler, so only the upload entry appears.
            Assert.Equal(new[] { "upload 100" }, received);
        }
        
        [Fact]
        public void LoaderProgressIsDelivered() {
            ComEventSource source = new ComEventSource(typeof(_ISiLoaderEvents));
            List<object[]> received = new List<object[]>();
            _ISiLoaderEvents_Event events = source.Connect<_ISiLoaderEvents_Event>();
            events.OnChangeProgress += (percent, message) => received.Add(new object[] { percent, message });
            source.Raise<_ISiLoaderEvents>(sink => sink.OnChangeProgress(12.5, "erasing"));
            // Assert.Single checks that there is exactly one entry and returns it for the
            // comparison.
            Assert.Equal(new object[] { 12.5, "erasing" }, Assert.Single(received));
            ((IDisposable)(events)).Dispose();
            Assert.Equal(0, source.SinkCount);
        }
        
        [Fact]
        public void ELM327MonitorDataIsDelivered() {
            ComEventSource source = new ComEventSource(typeof(_IELM327Events));
            List<object[]> received = new List<object[]>();
            _IELM327Events_Event events = source.Connect<_IELM327Events_Event>();
            events.OnMonitorDataReceived += (sender, timestamp) => received.Add(new object[] { sender, timestamp });
            source.Raise<_IELM327Events>(sink => sink.OnMonitorDataReceived("ELM", 7.25));
            Assert.Equal(new object[] { "ELM", 7.25 }, Assert.Single(received));
            ((IDisposable)(events)).Dispose();
            Assert.Equal(0, source.SinkCount);
        }
        
        [Fact]
        public void OneWirePresenceIsDelivered() {
            ComEventSource source = new ComEventSource(typeof(_I1WireEvents));
            List<object> received = new List<object>();
            _I1WireEvents_Event events = source.Connect<_I1WireEvents_Event>();
            events.OnDevicePresent += sender => received.Add(sender);
            source.Raise<_I1WireEvents>(sink => sink.OnDevicePresent("bus"));
            Assert.Equal(new object[] { "bus" }, received);
            ((IDisposable)(events)).Dispose();
            Assert.Equal(0, source.SinkCount);
        }
        
        [Fact]
        public void DisposeUnadvisesEverySink() {
            ComEventSource source = new ComEventSource(typeof(_ISiDeviceEvents));
            _ISiDeviceEvents_Event events = source.Connect<_ISiDeviceEvents_Event>();
            int calls = 0;
            events.OnDeviceRemoved += path => calls++;
            events.OnDeviceRemoved += path => calls++;
            events.OnUploadFirmware += percent => calls++;
            ((IDisposable)(events)).Dispose();
            // Three handlers, two of them on the same event, gave three sinks, and Dispose
            // unadvises all of them.
            Assert.Equal(0, source.SinkCount);
            source.Raise<_ISiDeviceEvents>(sink => sink.OnDeviceRemoved("path"));
            source.Raise<_ISiDeviceEvents>(sink => sink.OnUploadFirmware(1));
            // The raises after Dispose reach no sink, so calls stays 0.
            Assert.Equal(0, calls);
        }
        
        [Fact]
        public void AHandlerAddedTwiceIsCalledTwiceAndMustBeRemovedTwice() {
            ComEventSource source = new ComEventSource(typeof(_ISiLoaderEvents));
            _ISiLoaderEvents_Event events = source.Connect<_ISiLoaderEvents_Event>();
            int calls = 0;
            _ISiLoaderEvents_OnChangeProgressEventHandler handler = (percent, message) => calls++;
            events.OnChangeProgress += handler;
            events.OnChangeProgress += handler;
            source.Raise<_ISiLoaderEvents>(sink => sink.OnChangeProgress(1, "a"));
            // The delegate added twice holds two sinks, so one raise counts 2.
            Assert.Equal(2, calls);
            events.OnChangeProgress -= handler;
            source.Raise<_ISiLoaderEvents>(sink => sink.OnChangeProgress(2, "b"));
            // One removal unadvises only one sink, so the next raise adds 1, giving 3.
            Assert.Equal(3, calls);
            events.OnChangeProgress -= handler;
            Assert.Equal(0, source.SinkCount);
        }
        
        [Fact]
        public void RemovingAHandlerThatWasNotAddedChangesNothing() {
            ComEventSource source = new ComEventSource(typeof(_IELM327Events));
            _IELM327Events_Event events = source.Connect<_IELM327Events_Event>();
            int calls = 0;
            _IELM327Events_OnMonitorDataReceivedEventHandler added = (sender, timestamp) => calls++;
            _IELM327Events_OnMonitorDataReceivedEventHandler other = (sender, timestamp) => calls++;
            // Removing before any add must neither throw nor change anything.
            events.OnMonitorDataReceived -= added;
            events.OnMonitorDataReceived += added;
            // other is a different delegate instance from added, so this removal matches nothing
            // and the sink stays.
            events.OnMonitorDataReceived -= other;
            Assert.Equal(1, source.SinkCount);
            // Passes a null sender and a zero timestamp, which the handler ignores.
            source.Raise<_IELM327Events>(sink => sink.OnMonitorDataReceived(null, 0));
            Assert.Equal(1, calls);
        }
        
        [Fact]
        public void AServerWithoutTheSourceInterfaceRefusesTheAdd() {
            ComEventSource source = new ComEventSource(typeof(_IComPortEvents));
            // Connect does not check the server's interface, so a provider for _I1WireEvents is
            // created over a server built for _IComPortEvents.
            _I1WireEvents_Event events = source.Connect<_I1WireEvents_Event>();
            // The server's FindConnectionPoint returns S_OK only for the _IComPortEvents IID and
            // CONNECT_E_NOCONNECTION for any other, and the test expects that refusal to surface
            // as COMException.
            Assert.Throws<COMException>(() => events.OnDevicePresent += sender => { });
            // The failed add leaves nothing advised.
            Assert.Equal(0, source.SinkCount);
        }
    }
}
