/*
 * Replays a login followed by a logout against a locally hosted site. The enumerator yields three
 * requests in order: a GET of the login page, a form POST of credentials, and a GET of the logout
 * page. The first request's extraction rule saves the page's hidden fields into the test context.
 * The POST then reads the view state and event validation back from the context, so it depends on
 * the first response.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.WebTesting;
using Microsoft.VisualStudio.TestTools.WebTesting.Rules;

namespace Universum.Integration.Tests
{
	public class StressTestingForLoginLogout : WebTest
	{
		
		public StressTestingForLoginLogout()
		{
			// Sends credentials with requests up front instead of waiting for an authentication
			// challenge.
			this.PreAuthenticate = true;
		}

		public override IEnumerator<WebTestRequest> GetRequestEnumerator()
		{
			ExtractHiddenFields extractionRule1 = new ExtractHiddenFields();
			// Required fails the request if no hidden fields are found; HtmlDecode decodes their
			// values before they are stored.
			extractionRule1.Required = true;
			extractionRule1.HtmlDecode = true;
			extractionRule1.ContextParameterName = "1";
			
			WebTestRequest request4 = new WebTestRequest("http://localhost:8080/YourDefaultsExample/zA/Login");
			// Simulated user pause in seconds for this request; the three requests use 6, 3 and
			// 15.
			request4.ThinkTime = 6;
			request4.ExtractValues += new EventHandler<ExtractionEventArgs>(extractionRule1.Extract);
			request4.Headers.Add(new WebTestRequestHeader("Referer", "http://localhost:8080/YourDefaultsExample/zA/Account/Login.aspx"));
			request4.Headers.Add(new WebTestRequestHeader("Accept-Charset", "shift_jis,utf-8;q=0.7,*;q=0.7"));
			request4.Headers.Add(new WebTestRequestHeader("Accept-Language", "zh-cn,ja;q=0.7,en-us;q=0.3"));
			request4.ExpectedResponseUrl = "http://localhost:8080/YourDefaultsExample/zA/Account/Login.aspx";
			request4.ReportingName = "random";
			yield return request4;
			// Clearing the locals after each yield drops references that the enumerator would
			// otherwise keep until it finishes.
			request4 = null;
			
			FormPostHttpBody request5Body = new FormPostHttpBody();
			request5Body.FormPostParameters.Add("__EVENTTARGET", "");
			request5Body.FormPostParameters.Add("__EVENTARGUMENT", "");
			// These keys exist only after the first response has run the extraction rule whose
			// context name is 1.
			request5Body.FormPostParameters.Add("__VIEWSTATE", this.Context["$HIDDEN1.__VIEWSTATE"].ToString());
			request5Body.FormPostParameters.Add("__EVENTVALIDATION", this.Context["$HIDDEN1.__EVENTVALIDATION"].ToString());
			request5Body.FormPostParameters.Add("ctl00$MainContent$Username", "admin");
			request5Body.FormPostParameters.Add("ctl00$MainContent$Password", "<password>");
			request5Body.FormPostParameters.Add("ctl00$MainContent$RememberMe", "on");
			request5Body.FormPostParameters.Add("ctl00$MainContent$LoginButton", "Login");
			
			WebTestRequest request5 = new WebTestRequest("http://localhost:8080/YourDefaultsExample/zA/Account/Login.aspx");
			request5.ThinkTime = 3;
			request5.Method = "POST";
			request5.Headers.Add(new WebTestRequestHeader("Referer", "http://localhost:8080/YourDefaultsExample/zA/Account/Login.aspx"));
			request5.Headers.Add(new WebTestRequestHeader("Origin", "http://localhost:8080"));
			request5.Headers.Add(new WebTestRequestHeader("Accept-Charset", "shift_jis,utf-8;q=0.7,*;q=0.7"));
			request5.Headers.Add(new WebTestRequestHeader("Accept-Language", "zh-cn,ja;q=0.7,en-us;q=0.3"));
			request5.ExpectedResponseUrl = "http://localhost:8080/YourDefaultsExample/zA/";
			request5.Body = request5Body;
			request5.ReportingName = "random";
			yield return request5;
			request5 = null;
			request5Body = null;
			
			WebTestRequest request6 = new WebTestRequest("http://localhost:8080/YourDefaultsExample/zA/Logout");
			request6.ThinkTime = 15;
			request6.Headers.Add(new WebTestRequestHeader("Referer", "http://localhost:8080/YourDefaultsExample/zA/"));
			request6.Headers.Add(new WebTestRequestHeader("Accept-Charset", "shift_jis,utf-8;q=0.7,*;q=0.7"));
			request6.Headers.Add(new WebTestRequestHeader("Accept-Language", "zh-cn,ja;q=0.7,en-us;q=0.3"));
			request6.ExpectedResponseUrl = "http://localhost:8080/YourDefaultsExample/zA/Account/Logout.aspx";
			request6.QueryStringParameters.CombinePostData = true;
			request6.ReportingName = "random";
			yield return request6;
			request6 = null;
		}
	}
}
