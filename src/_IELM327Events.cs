namespace PortAPILib {
    using  System;
    using  System.Runtime.InteropServices;
    using  System.Threading;
    
    /// <summary>
    /// Source interface of the ELM327 monitor: the server calls it on each advised sink.
    /// </summary>
    [ComImport, Guid("A54C658B-CCFC-434C-89E6-B33990DC3477")] public interface _IELM327Events {
        void OnMonitorDataReceived(object elm327ObjSender, double dTimestamp);
    }
    
    public delegate void _IELM327Events_OnMonitorDataReceivedEventHandler(object elm327ObjSender, double dTimestamp);
    
    [ComEventInterface(typeof(_IELM327Events), typeof(_IELM327Events_EventProvider))] public interface _IELM327Events_Event {
        event _IELM327Events_OnMonitorDataReceivedEventHandler OnMonitorDataReceived;
    }
    
    internal sealed partial class _IELM327Events_EventProvider {
        
        event _IELM327Events_OnMonitorDataReceivedEventHandler _IELM327Events_Event.OnMonitorDataReceived {
            add {
                this.add_OnMonitorDataReceived(value);
            }
            remove {
                this.remove_OnMonitorDataReceived(value);
            }
        }
        
        /// <summary>
        /// Unadvises every listed sink and releases the connection point, as the last remove
        /// does. Dispose runs it through reflection; as a finalizer it lets no exception out. At
        /// shutdown it makes no call: Mono may have released the point's wrapper before it.
        /// </summary>
        ~_IELM327Events_EventProvider() {
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if (((this.m_ConnectionPoint != null) && !Environment.HasShutdownStarted)) {
                    foreach (_IELM327Events_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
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
