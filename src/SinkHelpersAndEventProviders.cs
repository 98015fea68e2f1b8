/*
 * Bridges events raised through COM connection points onto .NET delegates for five event
 * interfaces. For each interface, a sink helper class implements the callback interface and
 * forwards each call to the delegate it holds. An event provider wraps an object's
 * IConnectionPointContainer and turns adding or removing a handler into Advise or Unadvise calls.
 * A provider finds its connection point lazily on the first add, keeps one sink helper per added
 * handler in a list, and releases the connection point and drops the list once the last helper is
 * removed, so a later add runs Init again. All add and remove calls on one provider are serialized
 * by locking the provider object itself.
 */
namespace PortAPILib {
    using  System;
    using  System.Collections;
    using  System.Reflection;
    using  System.Runtime.InteropServices;
    using  System.Runtime.InteropServices.ComTypes;
    using  System.Threading;
    /// <summary>
    /// Callback object handed to the COM source through Advise; ClassInterfaceType.None means COM
    /// sees only the _IComPortEvents methods it implements, and the hidden type-library flag keeps
    /// it out of browsing tools.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None), TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)] public sealed class _IComPortEvents_SinkHelper : _IComPortEvents  {
        
        
        /// <summary>
        /// Set by the provider right after Advise returns and never changed after that; a sink
        /// whose delegate is still null silently drops callbacks.
        /// </summary>
        public _IComPortEvents_OnDataReceivedEventHandler m_OnDataReceivedDelegate;
        
        /// <summary>
        /// Advise cookie that identifies this sink's subscription; remove passes it back to
        /// Unadvise, so it must stay what Advise wrote.
        /// </summary>
        public  int m_dwCookie;
        
        /// <summary>
        /// Forwards the COM callback's four arguments unchanged to the handler, on whatever thread
        /// the source uses to call the sink.
        /// </summary>
        public void OnDataReceived(object comportObjSender, uint uiNumBytes, bool aData, double dTimestamp) {
            // The check covers the window between Advise and the delegate assignment in
            // add_OnDataReceived, during which the source may already call the sink.
            if ((m_OnDataReceivedDelegate != null)) {
                m_OnDataReceivedDelegate(comportObjSender, uiNumBytes, aData, dTimestamp);
            }
        }
        
        /// <summary>
        /// Internal so only providers in this assembly create sinks; the cookie starts at zero
        /// until Advise overwrites it.
        /// </summary>
        internal _IComPortEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnDataReceivedDelegate = null;
        }
    }
    
    internal sealed partial class _IComPortEvents_EventProvider : _IComPortEvents_Event, IDisposable {
        
        /// <summary>
        /// Set once by the constructor from the object passed in and used only by Init to look up
        /// the connection point.
        /// </summary>
        private  IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per successful add, in add order; null both before the first add
        /// and after the last remove, and remove treats null as "nothing to remove".
        /// </summary>
        private  ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means "not connected yet or disconnected again"; add uses that as the signal to
        /// call Init, and remove clears it when the final sink is gone.
        /// </summary>
        private  IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface and starts a fresh sink list;
        /// called only from add, while the provider lock is held.
        /// </summary>
        private  void Init() {
            // Interface identifier of the event interface, built from its sixteen raw bytes and
            // passed by reference to FindConnectionPoint.
            Guid _IID_IComPortEvents = new Guid(new byte[] {
                        (byte)158,
                        (byte)211,
                        (byte)75,
                        (byte)82,
                        (byte)55,
                        (byte)254,
                        (byte)100,
                        (byte)76,
                        (byte)129,
                        (byte)204,
                        (byte)105,
                        (byte)164,
                        (byte)195,
                        (byte)40,
                        (byte)28,
                        (byte)123});
            // FindConnectionPoint writes straight into the field, and the next statement in add
            // calls Advise on it without a null check.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _IID_IComPortEvents, out this.m_ConnectionPoint);
            // A new list is created on every Init, so any earlier list was already set to null by
            // the final remove before this runs again.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes one handler by creating a dedicated sink and advising it on the connection
        /// point; adding the same handler twice creates two sinks with two cookies, and each remove
        /// call takes away only one of them.
        /// </summary>
        public  void add_OnDataReceived(_IComPortEvents_OnDataReceivedEventHandler handler) {
            _IComPortEvents_SinkHelper sinkHelper = default(_IComPortEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                // Locking on the provider instance serializes this method against
                // remove_OnDataReceived, so the lazy Init and the list stay consistent across
                // threads; lockTaken makes the finally block exit only a lock that was acquired.
                Monitor.Enter(this, ref lockTaken);
                // The first add, or the first add after the last remove, needs the connection
                // point looked up again.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // A new sink for every handler, so each subscription has its own cookie and can be
                // undone on its own.
                sinkHelper = new _IComPortEvents_SinkHelper();
                // Advise runs before the delegate is assigned and before the sink joins the list;
                // if it throws, nothing is added to the list and the exception leaves the method
                // after the lock is released.
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnDataReceivedDelegate = handler;
                // Recorded only after a successful Advise, so every listed sink has a valid cookie
                // for Unadvise.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                // Guards against calling Exit when Enter failed before acquiring the lock.
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes the first sink whose delegate equals the handler, using delegate equality
        /// (same target and method), and does nothing when no sink matches or no list exists.
        /// </summary>
        public  void remove_OnDataReceived(_IComPortEvents_OnDataReceivedEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _IComPortEvents_SinkHelper sinkHelper = default(_IComPortEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                // The list is null before any add and after the last remove, and in both cases
                // there is nothing to undo.
                if ((this.m_aEventSinkHelpers != null)) {
                    // Count is read before any removal, so inside the match branch a value of 1
                    // means the list has just become empty. Example: with sinks for A and B,
                    // removing A sees count 2 and stops after Unadvise; removing B then sees count
                    // 1 and tears the connection down.
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_IComPortEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null check skips sinks whose delegate was never set.
                        if (((sinkHelper.m_OnDataReceivedDelegate != null) 
                                    && sinkHelper.m_OnDataReceivedDelegate.Equals(handler))) {
                            // Removing inside the loop is harmless because both paths of this
                            // branch break right away, so the shifted indices are never visited.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Ends the COM subscription for this sink only; other sinks stay
                            // advised.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Other sinks remain, so the connection point and list must stay in
                            // place for them.
                            if ((count > 1)) {
                                break;
                            }
                            // The last sink is gone, so the runtime callable wrapper of the
                            // connection point is released and both fields are reset to null; the
                            // next add then calls Init again.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when the object does not implement
        /// IConnectionPointContainer, so the provider cannot exist without a container; no
        /// connection point is looked up until the first add.
        /// </summary>
        public  _IComPortEvents_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pUnk));
        }
        
        /// <summary>
        /// Runs the type's non-public Finalize method through reflection, then suppresses
        /// finalization so that cleanup is not run a second time by the garbage collector.
        /// </summary>
        public  void Dispose() {
            // GetMethod with NonPublic and Instance finds a protected or private instance Finalize
            // on the type or inherited from its bases; Invoke passes no arguments.
            typeof(_IComPortEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Sink for _ISiDeviceEvents; it implements all five callbacks, but each instance is created by
    /// one add method and gets exactly one delegate, so its other four callbacks do nothing.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None), TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)] public sealed class _ISiDeviceEvents_SinkHelper : _ISiDeviceEvents  {
        /// <summary>
        /// Each delegate field below is set only by its matching add method on the provider and
        /// read by the matching callback.
        /// </summary>
        public _ISiDeviceEvents_OnDeviceArrivalEventHandler m_OnDeviceArrivalDelegate;
        
        public _ISiDeviceEvents_OnDeviceRemovedEventHandler m_OnDeviceRemovedDelegate;
        
        public _ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler m_OnOpenedDeviceRemovedDelegate;
        
        public _ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler m_OnOpenedDeviceArrivalDelegate;
        
        public _ISiDeviceEvents_OnUploadFirmwareEventHandler m_OnUploadFirmwareDelegate;
        
        /// <summary>
        /// Cookie from Advise, used by every remove method of the provider regardless of which
        /// event the sink serves.
        /// </summary>
        public  int m_dwCookie;
        
        /// <summary>
        /// Passes the three strings through unchanged; null strings from the source are forwarded
        /// as null.
        /// </summary>
        public void OnDeviceArrival(string szDeviceInterfacePath, string szDevNode, string szDevDesc) {
            if ((m_OnDeviceArrivalDelegate != null)) {
                m_OnDeviceArrivalDelegate(szDeviceInterfacePath, szDevNode, szDevDesc);
            }
        }
        
        public void OnDeviceRemoved(string szDeviceInterfacePath) {
            if ((m_OnDeviceRemovedDelegate != null)) {
                m_OnDeviceRemovedDelegate(szDeviceInterfacePath);
            }
        }
        
        /// <summary>
        /// The device object is passed through as received; the sink neither keeps nor releases it.
        /// </summary>
        public void OnOpenedDeviceRemoved(CoSiDevice pOpenedSiDevice) {
            if ((m_OnOpenedDeviceRemovedDelegate != null)) {
                m_OnOpenedDeviceRemovedDelegate(pOpenedSiDevice);
            }
        }
        
        public void OnOpenedDeviceArrival(CoSiDevice pNewSiDevice) {
            if ((m_OnOpenedDeviceArrivalDelegate != null)) {
                m_OnOpenedDeviceArrivalDelegate(pNewSiDevice);
            }
        }
        
        /// <summary>
        /// The progress value is forwarded as is; this code applies no range check.
        /// </summary>
        public void OnUploadFirmware(double fProgressPercent) {
            if ((m_OnUploadFirmwareDelegate != null)) {
                m_OnUploadFirmwareDelegate(fProgressPercent);
            }
        }
        
        /// <summary>
        /// Sets all five delegates to null so that only the one assigned by the creating add method
        /// ever fires.
        /// </summary>
        internal _ISiDeviceEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnDeviceArrivalDelegate = null;
            this.m_OnDeviceRemovedDelegate = null;
            this.m_OnOpenedDeviceRemovedDelegate = null;
            this.m_OnOpenedDeviceArrivalDelegate = null;
            this.m_OnUploadFirmwareDelegate = null;
        }
    }
    
    internal sealed partial class _ISiDeviceEvents_EventProvider : _ISiDeviceEvents_Event, IDisposable {
        
        private  IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// A single list shared by sinks of all five event kinds, so one kind's remove also scans
        /// sinks belonging to the other kinds and skips them by their null delegate.
        /// </summary>
        private  ArrayList m_aEventSinkHelpers;
        
        private  IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Same lazy lookup as in the other providers, with this interface's identifier; it runs
        /// once for all five events because they share one connection point.
        /// </summary>
        private  void Init() {
            // Sixteen raw bytes of the _ISiDeviceEvents interface identifier, passed to
            // FindConnectionPoint below.
            Guid _IID_ISiDeviceEvents = new Guid(new byte[] {
                        (byte)237,
                        (byte)156,
                        (byte)167,
                        (byte)13,
                        (byte)212,
                        (byte)119,
                        (byte)203,
                        (byte)74,
                        (byte)135,
                        (byte)221,
                        (byte)160,
                        (byte)248,
                        (byte)27,
                        (byte)62,
                        (byte)233,
                        (byte)240});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _IID_ISiDeviceEvents, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Any of the five add methods may be the first call, and each one triggers Init when the
        /// connection point is null.
        /// </summary>
        public  void add_OnDeviceArrival(_ISiDeviceEvents_OnDeviceArrivalEventHandler handler) {
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _ISiDeviceEvents_SinkHelper();
                // The sink is advised before its delegate is set; early OnDeviceArrival calls are
                // dropped by the sink's null check.
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnDeviceArrivalDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Finds the first sink whose arrival delegate equals the handler; sinks for the other four
        /// events never match because their arrival delegate is null.
        /// </summary>
        public  void remove_OnDeviceArrival(_ISiDeviceEvents_OnDeviceArrivalEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    // This count covers sinks of all five kinds. Example: one arrival handler plus
                    // one removal handler gives count 2, so removing the arrival handler only
                    // unadvises its own sink and leaves the connection in place.
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_ISiDeviceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnDeviceArrivalDelegate != null) 
                                    && sinkHelper.m_OnDeviceArrivalDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Teardown happens only when this was the last sink of any kind, not
                            // just the last one for this event.
                            if ((count > 1)) {
                                break;
                            }
                            // After this the list is null, so removes for any of the five events
                            // do nothing until an add runs Init again.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnDeviceArrival, except that the new sink's removal delegate is the
        /// one assigned.
        /// </summary>
        public  void add_OnDeviceRemoved(_ISiDeviceEvents_OnDeviceRemovedEventHandler handler) {
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _ISiDeviceEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnDeviceRemovedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Matches on the removal delegate; the teardown rule is the shared one, based on the total
        /// sink count.
        /// </summary>
        public  void remove_OnDeviceRemoved(_ISiDeviceEvents_OnDeviceRemovedEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_ISiDeviceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnDeviceRemovedDelegate != null) 
                                    && sinkHelper.m_OnDeviceRemovedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a handler for the opened-device removal callback through its own sink and
        /// cookie.
        /// </summary>
        public  void add_OnOpenedDeviceRemoved(_ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler handler) {
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _ISiDeviceEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnOpenedDeviceRemovedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only a sink created by add_OnOpenedDeviceRemoved can match here, since no other add
        /// method sets this delegate.
        /// </summary>
        public  void remove_OnOpenedDeviceRemoved(_ISiDeviceEvents_OnOpenedDeviceRemovedEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_ISiDeviceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnOpenedDeviceRemovedDelegate != null) 
                                    && sinkHelper.m_OnOpenedDeviceRemovedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a handler for the opened-device arrival callback; like the other adds, it
        /// holds the provider lock through Init and Advise.
        /// </summary>
        public  void add_OnOpenedDeviceArrival(_ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler handler) {
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _ISiDeviceEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnOpenedDeviceArrivalDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one opened-device arrival subscription, tearing down the shared connection if no
        /// sinks of any kind remain.
        /// </summary>
        public  void remove_OnOpenedDeviceArrival(_ISiDeviceEvents_OnOpenedDeviceArrivalEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_ISiDeviceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnOpenedDeviceArrivalDelegate != null) 
                                    && sinkHelper.m_OnOpenedDeviceArrivalDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a firmware-upload progress handler; every call creates and advises one more
        /// sink.
        /// </summary>
        public  void add_OnUploadFirmware(_ISiDeviceEvents_OnUploadFirmwareEventHandler handler) {
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _ISiDeviceEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnUploadFirmwareDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Last of the five remove methods; it follows the same single-match, break-after-removal
        /// flow as the others.
        /// </summary>
        public  void remove_OnUploadFirmware(_ISiDeviceEvents_OnUploadFirmwareEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _ISiDeviceEvents_SinkHelper sinkHelper = default(_ISiDeviceEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_ISiDeviceEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnUploadFirmwareDelegate != null) 
                                    && sinkHelper.m_OnUploadFirmwareDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The count still includes the sink just removed, so a value above 1
                            // means other sinks, possibly for other events, remain advised.
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only stores the container; no connection point is looked up until the first add.
        /// </summary>
        public  _ISiDeviceEvents_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pUnk));
        }
        
        /// <summary>
        /// Same reflective Finalize call and suppression as the other providers, bound to this
        /// type.
        /// </summary>
        public  void Dispose() {
            typeof(_ISiDeviceEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Sink for _ISiLoaderEvents with a single progress callback, built the same way as the other
    /// sinks.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None), TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)] public sealed class _ISiLoaderEvents_SinkHelper : _ISiLoaderEvents  {
        public _ISiLoaderEvents_OnChangeProgressEventHandler m_OnChangeProgressDelegate;
        
        public  int m_dwCookie;
        
        /// <summary>
        /// Forwards the progress value and message unchanged; a null message is forwarded as null.
        /// </summary>
        public void OnChangeProgress(double fProgressPercent, string bsMessage) {
            if ((m_OnChangeProgressDelegate != null)) {
                m_OnChangeProgressDelegate(fProgressPercent, bsMessage);
            }
        }
        
        internal _ISiLoaderEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnChangeProgressDelegate = null;
        }
    }
    
    internal sealed partial class _ISiLoaderEvents_EventProvider : _ISiLoaderEvents_Event, IDisposable {
        
        private  IConnectionPointContainer m_ConnectionPointContainer;
        
        private  ArrayList m_aEventSinkHelpers;
        
        private  IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the loader event interface and starts an empty sink
        /// list.
        /// </summary>
        private  void Init() {
            Guid _IID_ISiLoaderEvents = new Guid(new byte[] {
                        (byte)250,
                        (byte)25,
                        (byte)83,
                        (byte)32,
                        (byte)196,
                        (byte)0,
                        (byte)37,
                        (byte)68,
                        (byte)156,
                        (byte)235,
                        (byte)119,
                        (byte)242,
                        (byte)218,
                        (byte)80,
                        (byte)73,
                        (byte)154});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _IID_ISiLoaderEvents, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Each added progress handler gets its own sink and Advise cookie under the provider lock.
        /// </summary>
        public  void add_OnChangeProgress(_ISiLoaderEvents_OnChangeProgressEventHandler handler) {
            _ISiLoaderEvents_SinkHelper sinkHelper = default(_ISiLoaderEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _ISiLoaderEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnChangeProgressDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unadvises the first sink whose progress delegate equals the handler and, if it was the
        /// only sink, releases the connection point.
        /// </summary>
        public  void remove_OnChangeProgress(_ISiLoaderEvents_OnChangeProgressEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _ISiLoaderEvents_SinkHelper sinkHelper = default(_ISiLoaderEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_ISiLoaderEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnChangeProgressDelegate != null) 
                                    && sinkHelper.m_OnChangeProgressDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Other progress sinks remain advised, so teardown is skipped.
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The container passed here is kept for the provider's lifetime and reused by every later
        /// Init.
        /// </summary>
        public  _ISiLoaderEvents_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pUnk));
        }
        
        /// <summary>
        /// Runs Finalize by reflection and then suppresses finalization, as in the other providers.
        /// </summary>
        public  void Dispose() {
            typeof(_ISiLoaderEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Sink for _IELM327Events; its single callback forwards a sender object and a timestamp.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None), TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)] public sealed class _IELM327Events_SinkHelper : _IELM327Events  {
        public _IELM327Events_OnMonitorDataReceivedEventHandler m_OnMonitorDataReceivedDelegate;
        
        public  int m_dwCookie;
        
        /// <summary>
        /// Both arguments go through unchanged; the sender is passed on as received.
        /// </summary>
        public void OnMonitorDataReceived(object elm327ObjSender, double dTimestamp) {
            if ((m_OnMonitorDataReceivedDelegate != null)) {
                m_OnMonitorDataReceivedDelegate(elm327ObjSender, dTimestamp);
            }
        }
        
        internal _IELM327Events_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnMonitorDataReceivedDelegate = null;
        }
    }
    
    internal sealed partial class _IELM327Events_EventProvider : _IELM327Events_Event, IDisposable {
        
        private  IConnectionPointContainer m_ConnectionPointContainer;
        
        private  ArrayList m_aEventSinkHelpers;
        
        private  IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Connection-point lookup for the _IELM327Events interface identifier given by the bytes
        /// below.
        /// </summary>
        private  void Init() {
            Guid _IID_IELM327Events = new Guid(new byte[] {
                        (byte)139,
                        (byte)101,
                        (byte)76,
                        (byte)165,
                        (byte)252,
                        (byte)204,
                        (byte)76,
                        (byte)67,
                        (byte)137,
                        (byte)230,
                        (byte)179,
                        (byte)57,
                        (byte)144,
                        (byte)220,
                        (byte)52,
                        (byte)119});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _IID_IELM327Events, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Advises a new sink for each handler; the sink reaches the list only after Advise
        /// succeeds.
        /// </summary>
        public  void add_OnMonitorDataReceived(_IELM327Events_OnMonitorDataReceivedEventHandler handler) {
            _IELM327Events_SinkHelper sinkHelper = default(_IELM327Events_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _IELM327Events_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnMonitorDataReceivedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one matching handler; a handler that was never added leaves everything as
        /// it was.
        /// </summary>
        public  void remove_OnMonitorDataReceived(_IELM327Events_OnMonitorDataReceivedEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _IELM327Events_SinkHelper sinkHelper = default(_IELM327Events_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_IELM327Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnMonitorDataReceivedDelegate != null) 
                                    && sinkHelper.m_OnMonitorDataReceivedDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Break without teardown while other sinks are still in the list.
                            if ((count > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Casting here makes a wrong object fail at construction, before any handler is added.
        /// </summary>
        public  _IELM327Events_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pUnk));
        }
        
        /// <summary>
        /// Reflective Finalize call followed by suppression, matching the other providers.
        /// </summary>
        public  void Dispose() {
            typeof(_IELM327Events_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Sink for _I1WireEvents; its one callback carries only the sender object.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None), TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)] public sealed class _I1WireEvents_SinkHelper : _I1WireEvents  {
        public _I1WireEvents_OnDevicePresentEventHandler m_OnDevicePresentDelegate;
        
        public  int m_dwCookie;
        
        /// <summary>
        /// Forwards the sender to the handler when one is set, and otherwise ignores the call.
        /// </summary>
        public void OnDevicePresent(object p1WireObjSender) {
            if ((m_OnDevicePresentDelegate != null)) {
                m_OnDevicePresentDelegate(p1WireObjSender);
            }
        }
        
        internal _I1WireEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnDevicePresentDelegate = null;
        }
    }
    
    internal sealed partial class _I1WireEvents_EventProvider : _I1WireEvents_Event, IDisposable {
        
        private  IConnectionPointContainer m_ConnectionPointContainer;
        
        private  ArrayList m_aEventSinkHelpers;
        
        private  IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Connection-point lookup for the _I1WireEvents interface identifier, run on the first add
        /// after construction or after teardown.
        /// </summary>
        private  void Init() {
            Guid _IID_I1WireEvents = new Guid(new byte[] {
                        (byte)102,
                        (byte)22,
                        (byte)194,
                        (byte)149,
                        (byte)140,
                        (byte)52,
                        (byte)170,
                        (byte)76,
                        (byte)173,
                        (byte)128,
                        (byte)59,
                        (byte)169,
                        (byte)216,
                        (byte)100,
                        (byte)224,
                        (byte)102});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _IID_I1WireEvents, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes one device-present handler through a dedicated sink and cookie.
        /// </summary>
        public  void add_OnDevicePresent(_I1WireEvents_OnDevicePresentEventHandler handler) {
            _I1WireEvents_SinkHelper sinkHelper = default(_I1WireEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                sinkHelper = new _I1WireEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnDevicePresentDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first sink whose device-present delegate equals the handler.
        /// </summary>
        public  void remove_OnDevicePresent(_I1WireEvents_OnDevicePresentEventHandler handler) {
            int index = default(int);
            int count = default(int);
            _I1WireEvents_SinkHelper sinkHelper = default(_I1WireEvents_SinkHelper);
            bool lockTaken = default(bool);
            try {
                Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    count = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    for (
                    ; (index < count); 
                    index = (index + 1)) {
                        sinkHelper = ((_I1WireEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnDevicePresentDelegate != null) 
                                    && sinkHelper.m_OnDevicePresentDelegate.Equals(handler))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // A count above 1 means other device-present sinks remain advised, so
                            // the connection stays.
                            if ((count > 1)) {
                                break;
                            }
                            // With no sinks left, the connection point is released and cleared so
                            // the next add looks it up again.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (lockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Stores the container; every later Init for this provider queries it.
        /// </summary>
        public  _I1WireEvents_EventProvider(object pUnk) {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(pUnk));
        }
        
        /// <summary>
        /// Runs the Finalize method through reflection and then suppresses finalization, like the
        /// other four providers.
        /// </summary>
        public  void Dispose() {
            typeof(_I1WireEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
