// Stand-in, not the product: replaces the COM device server, which can't be had here, and the
// runtime's creation of event providers from [ComEventInterface], which Mono lacks. It is a
// native COM object built in unmanaged memory, so the providers reach it through a real runtime
// wrapper.
namespace Stubs {
    using  System;
    using  System.Collections;
    using  System.Collections.Generic;
    using  System.Reflection;
    using  System.Runtime.InteropServices;
    using  System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// One server object (IUnknown and IConnectionPointContainer) with one connection point
    /// (IUnknown and IConnectionPoint) for the source interface given to the constructor.
    /// </summary>
    public sealed class ComEventSource {
        
        private const int S_OK = 0;
        
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        
        private const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);
        
        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        
        private static readonly Guid IID_IConnectionPointContainer = typeof(IConnectionPointContainer).GUID;
        
        private static readonly Guid IID_IConnectionPoint = typeof(IConnectionPoint).GUID;
        
        /// <summary>
        /// The vtables' delegates, and with them each source, are never let go: a wrapper's
        /// finalizer may call Release through them at any time, up to shutdown.
        /// </summary>
        private static readonly ArrayList s_Delegates = new ArrayList();
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] private delegate int QueryFn(IntPtr self, ref Guid iid, out IntPtr ppv);
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] private delegate int RefCountFn(IntPtr self);
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] private delegate int AdviseFn(IntPtr self, IntPtr pUnkSink, out int pdwCookie);
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] private delegate int UnadviseFn(IntPtr self, int dwCookie);
        
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] private delegate int NotImplFn(IntPtr self, IntPtr arg);
        
        private readonly Guid m_SourceIID;
        
        private readonly IntPtr m_Container;
        
        private readonly IntPtr m_ConnectionPoint;
        
        private int m_ContainerRefs;
        
        private int m_ConnectionPointRefs;
        
        private int m_NextCookie;
        
        /// <summary>
        /// Advised sinks by cookie, each the pointer that QueryInterface gave for the source IID.
        /// </summary>
        private readonly SortedDictionary<int, IntPtr> m_Sinks = new SortedDictionary<int, IntPtr>();
        
        private readonly Hashtable m_Providers = new Hashtable();
        
        public ComEventSource(Type sourceInterface) {
            this.m_SourceIID = sourceInterface.GUID;
            NotImplFn notImpl = (self, arg) => E_NOTIMPL;
            this.m_Container = NewObject(
                        new QueryFn((IntPtr self, ref Guid iid, out IntPtr ppv) => this.Query(self, iid, IID_IConnectionPointContainer, ref this.m_ContainerRefs, out ppv)),
                        new RefCountFn(self => ++this.m_ContainerRefs),
                        new RefCountFn(self => --this.m_ContainerRefs),
                        notImpl,
                        new QueryFn(this.FindConnectionPoint));
            this.m_ConnectionPoint = NewObject(
                        new QueryFn((IntPtr self, ref Guid iid, out IntPtr ppv) => this.Query(self, iid, IID_IConnectionPoint, ref this.m_ConnectionPointRefs, out ppv)),
                        new RefCountFn(self => ++this.m_ConnectionPointRefs),
                        new RefCountFn(self => --this.m_ConnectionPointRefs),
                        notImpl,
                        notImpl,
                        new AdviseFn(this.Advise),
                        new UnadviseFn(this.Unadvise),
                        notImpl);
            this.m_ContainerRefs = 1;
            this.ComObject = Marshal.GetObjectForIUnknown(this.m_Container);
        }
        
        /// <summary>
        /// The runtime's wrapper over the server object.
        /// </summary>
        public object ComObject { get; private set; }
        
        public int SinkCount {
            get {
                return this.m_Sinks.Count;
            }
        }
        
        /// <summary>
        /// The device side: calls each advised sink through T, in cookie order.
        /// </summary>
        public void Raise<T>(Action<T> call) {
            foreach (IntPtr sink in new List<IntPtr>(this.m_Sinks.Values)) {
                call((T)Marshal.GetObjectForIUnknown(sink));
            }
        }
        
        /// <summary>
        /// The runtime's part: creates the event provider that T's [ComEventInterface] names,
        /// over ComObject, once per T.
        /// </summary>
        public T Connect<T>() {
            if (!this.m_Providers.ContainsKey(typeof(T))) {
                ComEventInterfaceAttribute eventInterface = ((ComEventInterfaceAttribute)(typeof(T).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0]));
                this.m_Providers[typeof(T)] = Activator.CreateInstance(eventInterface.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this.ComObject }, null);
            }
            return ((T)(this.m_Providers[typeof(T)]));
        }
        
        /// <summary>
        /// Lays out a COM object: one pointer to a vtable of the given delegates, in slot order.
        /// </summary>
        private static IntPtr NewObject(params Delegate[] slots) {
            IntPtr vtable = Marshal.AllocHGlobal(IntPtr.Size * slots.Length);
            for (int index = 0; (index < slots.Length); index = (index + 1)) {
                s_Delegates.Add(slots[index]);
                Marshal.WriteIntPtr(vtable, IntPtr.Size * index, Marshal.GetFunctionPointerForDelegate(slots[index]));
            }
            IntPtr obj = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(obj, vtable);
            return obj;
        }
        
        private int Query(IntPtr self, Guid iid, Guid own, ref int refs, out IntPtr ppv) {
            if (((iid != IID_IUnknown) && (iid != own))) {
                ppv = IntPtr.Zero;
                return E_NOINTERFACE;
            }
            refs = (refs + 1);
            ppv = self;
            return S_OK;
        }
        
        private int FindConnectionPoint(IntPtr self, ref Guid riid, out IntPtr ppCP) {
            if ((riid != this.m_SourceIID)) {
                ppCP = IntPtr.Zero;
                return CONNECT_E_NOCONNECTION;
            }
            this.m_ConnectionPointRefs = (this.m_ConnectionPointRefs + 1);
            ppCP = this.m_ConnectionPoint;
            return S_OK;
        }
        
        private int Advise(IntPtr self, IntPtr pUnkSink, out int pdwCookie) {
            Guid iid = this.m_SourceIID;
            IntPtr sink;
            pdwCookie = 0;
            if ((Marshal.QueryInterface(pUnkSink, ref iid, out sink) != S_OK)) {
                return CONNECT_E_CANNOTCONNECT;
            }
            this.m_NextCookie = (this.m_NextCookie + 1);
            pdwCookie = this.m_NextCookie;
            this.m_Sinks.Add(pdwCookie, sink);
            return S_OK;
        }
        
        private int Unadvise(IntPtr self, int dwCookie) {
            IntPtr sink;
            if (!this.m_Sinks.TryGetValue(dwCookie, out sink)) {
                return CONNECT_E_NOCONNECTION;
            }
            this.m_Sinks.Remove(dwCookie);
            Marshal.Release(sink);
            return S_OK;
        }
    }
}
