namespace U3DXT.iOS.Native.CoreGraphics
{
}
