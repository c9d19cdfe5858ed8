// Stand-in for Native Audio's NativeAudioPointer: a loaded clip's handle; plays nothing.
namespace E7.Native
{
    public class NativeAudioPointer
    {
    }
}
