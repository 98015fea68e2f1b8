namespace PortAPILib {
    using  System;
    using  System.Runtime.InteropServices;
    using  System.Threading;
    
    /// <summary>
    /// Source interface of the serial port: the server calls it on each advised sink.
    /// </summary>
    [ComImport, Guid("524BD39E-FE37-4C64-81CC-69A4C3281C7B")] public interface _IComPortEvents {
        void OnDataReceived(object comportObjSender, uint uiNumBytes, bool aData, double dTimestamp);
    }
    
    public delegate void _IComPortEvents_OnDataReceivedEventHandler(object comportObjSender, uint uiNumBytes, bool aData, double dTimestamp);
    
    [ComEventInterface(typeof(_IComPortEvents), typeof(_IComPortEvents_EventProvider))] public interface _IComPortEvents_Event {
        event _IComPortEvents_OnDataReceivedEventHandler OnDataReceived;
    }
    
    internal sealed partial class _IComPortEvents_EventProvider {
        
        event _IComPortEvents_OnDataReceivedEventHandler _IComPortEvents_Event.OnDataReceived {
            add {
                this.add_OnDataReceived(value);
            }
            remove {
                this.remove_OnDataReceived(value);
            }
        }
        
        /// <summary>
        /// Unadvises every listed sink and releases the connection point, as the last remove
        /// does. Dispose runs it through reflection; as a finalizer it lets no exception out. At
        /// shutdown it makes no call: Mono may have released the point's wrapper before it.
        /// </summary>
        ~_IComPortEvents_EventProvider() {
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if (((this.m_ConnectionPoint != null) && !Environment.HasShutdownStarted)) {
                    foreach (_IComPortEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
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
