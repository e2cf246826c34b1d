using Microsoft.Web.WebView2.Core;
using Obsalin.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serenity;
using AngleSharp;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Z.ExtensionMethods;
using Microsoft.Web.WebView2.DevToolsProtocolExtension;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.InteropServices;
using Obsalin.Shared.Common;
using Mapster;

namespace Obsalin
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class FrmAutoscout24Es : FrmWithCallBack
	{
	}
}
