// Stand-in for Mono's internal Mono.Xml.SecurityParser: reads the text with System.Xml into a System.Security.SecurityElement tree (on .NET, SecurityElement.FromString only returns null).
using System.Security;
using System.Xml.Linq;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement root;

		public void LoadXml(string xml) { root = ToElement(XDocument.Parse(xml).Root); }

		public SecurityElement ToXml() { return root; }

		// Values are stored escaped, as Mono's parser stores them; Attribute and Text give them back plain.
		static SecurityElement ToElement(XElement x)
		{
			SecurityElement e = new SecurityElement(x.Name.LocalName);
			foreach (XAttribute a in x.Attributes()) e.AddAttribute(a.Name.LocalName, SecurityElement.Escape(a.Value));
			foreach (XElement c in x.Elements()) e.AddChild(ToElement(c));
			if (!x.HasElements && x.Value.Length > 0) e.Text = SecurityElement.Escape(x.Value);
			return e;
		}
	}
}
