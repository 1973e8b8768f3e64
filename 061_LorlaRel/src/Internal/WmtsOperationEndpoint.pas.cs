/*
 * Holds one operation endpoint as two plain strings, a URL and an encoding, with a getter and a
 * setter for each and no checks on the values set.
 */
namespace Internal {
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
internal class WmtsOperationEndpoint {

private string url ;
[SpecialName]public string getUrl()
{
    return url;
}
[SpecialName]public void setUrl(string value)
{
    url = value;
}

[SpecialName]public string getEncoding()
{
    return encoding;
}
[SpecialName]public void setEncoding(string value)
{
    encoding = value;
}

private string encoding  ;
public WmtsOperationEndpoint(
    ) : base()  {
}

}
}
