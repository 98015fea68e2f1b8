namespace PortAPILib {
    
    /// <summary>
    /// Coclass interface of the device object that OnOpenedDeviceArrival and
    /// OnOpenedDeviceRemoved hand over. Nothing here calls a member of it.
    /// </summary>
    public interface CoSiDevice {
    }
}
