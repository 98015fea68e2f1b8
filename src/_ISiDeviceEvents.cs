/*
 * Declares the device-event source interface that the server calls, one delegate per source
 * method, the event interface that clients subscribe through, and the provider's explicit event
 * members and finalizer. A client gets the provider from Connect as _ISiDeviceEvents_Event, and
 * each += or -= on it goes to the matching add_ or remove_ method. The finalizer, also run by
 * Dispose, unadvises the remaining sinks and releases the connection point.
 */
namespace PortAPILib {
    using  System;
    using  System.Runtime.InteropServices;
    using  System.Threading;
    
    /// <summary>
    /// Source interface of device arrival, removal and firmware upload: the server calls it on
    /// each advised sink.
    /// </summary>
    [ComImport, Guid("0DA79CED-77D4-4ACB-87DD-A0F81B3EE9F0")] public interface _ISiDeviceEvents {
        /// <summary>
        /// In a [ComImport] interface the declaration order fixes the vtable slots, so reordering
        /// these five methods would make the server's calls land on the wrong method.
        /// </summary>
        void OnDeviceArrival(string szDeviceInterfacePath, string szDevNode, string szDevDesc);
        
        void OnDeviceRemoved(string szDeviceInterfacePath);
        
        /// <summary>
        /// The tests pass a SiDevice through Raise here and expect the handler to get the same
        /// instance back.
        /// </summary>
        void OnOpenedDeviceRemoved(CoSiDevice pOpenedSiDevice);
        
        void OnOpenedDeviceArrival(CoSiDevice pNewSiDevice);
        
        /// <summary>
        /// A raised integer such as 50 arrives as the double 50.0.
        /// </summary>
        void OnUploadFirmware(double fProgressPercent);
    }
    
    /// <summary>
    /// Each delegate takes the same parameters, in the same order, as the source method whose name
    /// it carries.
    /// </summary>
    public delegate void _ISiDeviceEvents_OnDeviceArrivalEventHandler(string szDeviceInterfacePath, string szDevNode, string szDevDesc);
    
    public delegate void _ISiDeviceEvents_OnDeviceRemovedEventHandler(string szDeviceInterfacePath);
    
    public delegate void _ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler(CoSiDevice pOpenedSiDevice);
    
    public delegate void _ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler(CoSiDevice pNewSiDevice);
    
    public delegate void _ISiDeviceEvents_OnUploadFirmwareEventHandler(double fProgressPercent);
    
    /// <summary>
    /// ComEventSource.Connect reads EventProvider from this attribute and creates that type with
    /// the server's wrapper as its only constructor argument.
    /// </summary>
    [ComEventInterface(typeof(_ISiDeviceEvents), typeof(_ISiDeviceEvents_EventProvider))] public interface _ISiDeviceEvents_Event {
        event _ISiDeviceEvents_OnDeviceArrivalEventHandler OnDeviceArrival;
        
        event _ISiDeviceEvents_OnDeviceRemovedEventHandler OnDeviceRemoved;
        
        event _ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler OnOpenedDeviceRemoved;
        
        event _ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler OnOpenedDeviceArrival;
        
        event _ISiDeviceEvents_OnUploadFirmwareEventHandler OnUploadFirmware;
    }
    
    internal sealed partial class _ISiDeviceEvents_EventProvider {
        
        /// <summary>
        /// Routes += and -= on the interface to add_OnDeviceArrival and remove_OnDeviceArrival; the
        /// other four events follow the same pattern.
        /// </summary>
        event _ISiDeviceEvents_OnDeviceArrivalEventHandler _ISiDeviceEvents_Event.OnDeviceArrival {
            add {
                this.add_OnDeviceArrival(value);
            }
            remove {
                this.remove_OnDeviceArrival(value);
            }
        }
        
        event _ISiDeviceEvents_OnDeviceRemovedEventHandler _ISiDeviceEvents_Event.OnDeviceRemoved {
            add {
                this.add_OnDeviceRemoved(value);
            }
            remove {
                this.remove_OnDeviceRemoved(value);
            }
        }
        
        event _ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler _ISiDeviceEvents_Event.OnOpenedDeviceRemoved {
            add {
                this.add_OnOpenedDeviceRemoved(value);
            }
            remove {
                this.remove_OnOpenedDeviceRemoved(value);
            }
        }
        
        event _ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler _ISiDeviceEvents_Event.OnOpenedDeviceArrival {
            add {
                this.add_OnOpenedDeviceArrival(value);
            }
            remove {
                this.remove_OnOpenedDeviceArrival(value);
            }
        }
        
        event _ISiDeviceEvents_OnUploadFirmwareEventHandler _ISiDeviceEvents_Event.OnUploadFirmware {
            add {
                this.add_OnUploadFirmware(value);
            }
            remove {
                this.remove_OnUploadFirmware(value);
            }
        }
        
        /// <summary>
        /// Unadvises every listed sink and releases the connection point, as the last remove
        /// does. Dispose runs it through reflection; as a finalizer it lets no exception out. At
        /// shutdown it makes no call: Mono may have released the point's wrapper before it.
        /// </summary>
        ~_ISiDeviceEvents_EventProvider() {
            // Starts false so that the finally exits the monitor only if Enter actually took it.
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                // Once the point is released the field is null, so a second Dispose or a later
                // finalizer run skips the whole block.
                if (((this.m_ConnectionPoint != null) && !Environment.HasShutdownStarted)) {
                    foreach (_ISiDeviceEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        // Each helper's cookie is the one the server's Advise returned;
                        // ComEventSource.Unadvise then removes it from SinkCount and releases the
                        // sink pointer.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // The Unadvise calls go through the point's wrapper, so all of them must come
                    // before this release.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (Exception) {
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
    }
}
