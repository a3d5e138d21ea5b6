// Namespaces that ChgrStatusView.cs and UsbAdapters.cs import; nothing in them is used.
namespace BMS.BmsMessage.PeriodicMessage
{
}

namespace VALNORIX.CellAdapterCtrl
{
}
