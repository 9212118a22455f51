/*
 * Builds a set of action parameters keyed by the eActionParam name, and reads them back by string
 * key. A missing key reads as an empty string.
 */
using System.Collections.Generic;

public class ArgsMessager
{
    public ArgsMessager()
    {
        mMapParams = new Dictionary<string, string>();
    }

    /// <summary>
    /// Returns this so calls can chain. Adding the same parameter type twice makes Dictionary.Add
    /// throw.
    /// </summary>
    public ArgsMessager adddParam(eActionParam paramType, string value)
    {
        mMapParams.Add(paramType.ToString(), value);
        return this;
    }

    public string getParam(string paramType)
    {
        return mMapParams.ContainsKey(paramType) ? mMapParams[paramType] : string.Empty;
    }

    Dictionary<string, string> mMapParams;
}
