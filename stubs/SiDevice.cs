// Stand-in, not the product: the device object that the opened-device events hand over.
namespace Stubs {
    using  PortAPILib;
    
    public sealed class SiDevice : CoSiDevice {
    }
}
