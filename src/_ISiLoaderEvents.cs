namespace PortAPILib {
    using  System;
    using  System.Runtime.InteropServices;
    using  System.Threading;
    
    /// <summary>
    /// Source interface of the loader progress: the server calls it on each advised sink.
    /// </summary>
    [ComImport, Guid("205319FA-00C4-4425-9CEB-77F2DA50499A")] public interface _ISiLoaderEvents {
        void OnChangeProgress(double fProgressPercent, string bsMessage);
    }
    
    public delegate void _ISiLoaderEvents_OnChangeProgressEventHandler(double fProgressPercent, string bsMessage);
    
    [ComEventInterface(typeof(_ISiLoaderEvents), typeof(_ISiLoaderEvents_EventProvider))] public interface _ISiLoaderEvents_Event {
        event _ISiLoaderEvents_OnChangeProgressEventHandler OnChangeProgress;
    }
    
    internal sealed partial class _ISiLoaderEvents_EventProvider {
        
        event _ISiLoaderEvents_OnChangeProgressEventHandler _ISiLoaderEvents_Event.OnChangeProgress {
            add {
                this.add_OnChangeProgress(value);
            }
            remove {
                this.remove_OnChangeProgress(value);
            }
        }
        
        /// <summary>
        /// Unadvises every listed sink and releases the connection point, as the last remove
        /// does. Dispose runs it through reflection; as a finalizer it lets no exception out. At
        /// shutdown it makes no call: Mono may have released the point's wrapper before it.
        /// </summary>
        ~_ISiLoaderEvents_EventProvider() {
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if (((this.m_ConnectionPoint != null) && !Environment.HasShutdownStarted)) {
                    foreach (_ISiLoaderEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers) {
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
