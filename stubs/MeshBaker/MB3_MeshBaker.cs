// Stand-in for the mesh baker plug-in: the scripts only import its DigitalOpus.MB.Core namespace.
namespace DigitalOpus.MB.Core {
}
