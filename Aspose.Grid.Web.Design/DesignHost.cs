/*
 * Creates an instance of itself in the web application's own application domain and runs
 * design.aspx in-process once per Run, capturing the response as a string. The caller's
 * DesignParameters reaches the page through HttpContext.Items under "Content". Each response's
 * view state is kept in a field and posted back with the next request, which is how the grid
 * survives between runs.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;

namespace Aspose.Grid.Web.Design
{
	/// <summary>
	/// Runs design.aspx in the web application's own domain, one request at a time.
	/// </summary>
	public class DesignHost : MarshalByRefObject
	{
		string viewState;

		public static DesignHost Create(string webRoot) =>
			(DesignHost)ApplicationHost.CreateApplicationHost(typeof(DesignHost), "/", Path.GetFullPath(webRoot));

		/// <summary>
		/// A null lease never expires, so the proxy the form holds stays usable however long it
		/// sits idle.
		/// </summary>
		public override object InitializeLifetimeService() => null;

		// The first request is a GET; later ones post back the last view state. A negative
		// tabIndex is no tab click.
		public string Run(DesignParameters parameters, string activeCell, int tabIndex)
		{
			string body = null;
			// With no view state yet the run is a GET. Later runs post the active cell under
			// GridWeb1 and, for a tab click such as tab 1, add __EVENTARGUMENT=1.
			if(viewState != null)
				body = "__VIEWSTATE=" + HttpUtility.UrlEncode(viewState) + "&GridWeb1=" + HttpUtility.UrlEncode(activeCell)
					+ (tabIndex < 0 ? "" : "&__EVENTTARGET=GridWeb1&__EVENTARGUMENT=" + tabIndex);
			StringWriter writer = new StringWriter();
			HttpContext context = new HttpContext(new DesignRequest(writer, body));
			context.Items["Content"] = parameters;
			HttpContext.Current = context;
			PageParser.GetCompiledPageInstance("/design.aspx", HttpRuntime.AppDomainAppPath + "design.aspx", context).ProcessRequest(context);
			context.Response.Flush();
			string html = writer.ToString();
			// When no view-state field is found, the failed match gives an empty string rather
			// than null, so later runs still post.
			viewState = HttpUtility.HtmlDecode(Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value);
			return html;
		}

		class DesignRequest : SimpleWorkerRequest
		{
			byte[] body;

			public DesignRequest(TextWriter writer, string body) : base("design.aspx", "", writer)
			{
				this.body = body == null ? null : Encoding.UTF8.GetBytes(body);
			}

			public override string GetHttpVerbName() => body == null ? "GET" : "POST";
			public override byte[] GetPreloadedEntityBody() => body;
			public override bool IsEntireEntityBodyIsPreloaded() => body != null;

			/// <summary>
			/// Only a posted body gets the form content type and its byte length, so that the body
			/// is read as form fields.
			/// </summary>
			public override string GetKnownRequestHeader(int index) =>
				body == null ? base.GetKnownRequestHeader(index) : index == HeaderContentType ? "application/x-www-form-urlencoded"
				: index == HeaderContentLength ? body.Length.ToString() : base.GetKnownRequestHeader(index);
		}
	}
}
