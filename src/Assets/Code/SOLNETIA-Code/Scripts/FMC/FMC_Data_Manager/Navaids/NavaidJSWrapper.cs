/*
 * Wraps a list of navaid records, which starts empty rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class NavaidJSWrapper
{
    public List<NavaidJS> Navaids = new List<NavaidJS>();
}
