/*
 * Contract for preview objects that expose their XML, their XSL text, an XslTransform and the
 * resulting HTML.
 */
using System.Xml.Xsl;

namespace Zallaro.Flower.Facade.PreviewInfo
{
	public interface IPreviewXMLObject
	{
		string GetXML();
		string GetXSL();
		XslTransform GetTransfer();
		string GetHTML();
	}
}
