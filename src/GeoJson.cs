/// <summary>
/// Serializable struct whose fields hold a location lookup result: queried address, place names,
/// coordinates, network owner, timezone and status.
/// </summary>
[System.Serializable]
public struct GeoJson {
	public string @as;
	public string continent;
	public string city;
	public string country;
	public string countryCode;
	public string isp;
	public double lat;
	public double lon;
	public string org;
	public string query;
	public string region;
	public string regionName;
	public string status;
	public string timezone;
	public string zip;
}
