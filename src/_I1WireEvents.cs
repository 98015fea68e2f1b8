namespace PortAPILib {
    using  System;
    using  System.Runtime.InteropServices;
    using  System.Threading;
    
    /// <summary>
    /// Source interface of the 1-Wire bus: the server calls it on each advised sink.
    /// </summary>
    [ComImport, Guid("95C21666-348C-4CAA-AD80-3BA9D864E066")] public interface _I1WireEvents {
        void OnDevicePresent(object p1WireObjSender);
    }
    
    public delegate void _I1WireEvents_OnDevicePresentEventHandler(object p1WireObjSender);
    
    [ComEventInterface(typeof(_I1WireEvents), typeof(_I1WireEvents_EventProvider))] public interface _I1WireEvents_Event {
        event _I1WireEvents_OnDevicePresentEventHandler OnDevicePresent;
    }
    
    internal sealed partial class _I1WireEvents_EventProvider {
        
        event _I1WireEvents_OnDevicePresentEventHandler _I1WireEvents_Event.OnDevicePresent {
            add {
                this.add_OnDevicePresent(value);
            }
            remove {
                this.remove_OnDevicePresent(value);
            }
        }
        
        /// <summary>
        /// Unadvises every listed sink and releases the connection point, as the last remove
        /// does. Dispose runs it through reflection; as a finalizer it lets no exception out. At
        /// shutdown it makes no call: Mono may have released the point's wrapper before it.
        /// </summary>
        ~_I1WireEvents_EventProvider() {
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if (((this.m_ConnectionPoint != null) && !Environment.HasShutdownStarted)) {
                    foreach (_I1WireEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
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
