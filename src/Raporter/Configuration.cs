/*
 * Three shared static Hashtable fields, each null until something assigns it.
 */
using System.Collections;

class Configuration
{
	internal static Hashtable V_ZVESTUJ;
	internal static Hashtable V_IDZAWT;
	internal static Hashtable V_BLZ;
}
