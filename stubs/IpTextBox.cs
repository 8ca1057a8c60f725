// Stand-in for the maker's common control library (FenveLia.IncProp.Common.Controls), which is
// not to be had: a plain TextBox that also takes and gives its text as an IP address.
using System.Net;
using System.Windows.Forms;

namespace FenveLia.IncProp.Common.Controls {
	public class IpTextBox : TextBox {
		/// <summary>
		/// The text as an address, or null when it is none; null sets an empty text.
		/// </summary>
		public IPAddress IpAddress {
			get {
				IPAddress address;
				return IPAddress.TryParse(Text, out address) ? address : null;
			}
			set { Text = value == null ? "" : value.ToString(); }
		}
	}
}
