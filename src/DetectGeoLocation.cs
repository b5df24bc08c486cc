/*
 * Looks up geographic locations from an IP address or from a place name by calling web providers
 * and turning their XML replies into GeoLocation objects. The public GetGeoLocationByIP and
 * GetGeoLocationByName overloads either query one provider or loop over every member of a provider
 * enum and concatenate what comes back. QueryIpProvider and QueryNameProvider build a request URL
 * from a format string and open it with a WebTimeoutClient configured from the shared Timeout and
 * Credential values. They then scan the XML node by node. Failures inside a query are swallowed
 * and reported as null, and only locations that pass IsValidLocation are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using WorldWeather.Core.Globals.Tools;
using Conversion = WorldWeather.Core.Globals.Tools.Conversion;

namespace WorldWeatherLite
{
	public class DetectGeoLocation
	{
		/// <summary>
		/// Copied onto every WebTimeoutClient the query methods create; the constructor sets it to
		/// 30000 through ApplyDefaults.
		/// </summary>
		private int timeout;
		/// <summary>
		/// Passed unchanged as the client's Credentials on each request; it stays null unless a
		/// caller assigns it.
		/// </summary>
		private NetworkCredential credential;

		public DetectGeoLocation()
		{
			this.ApplyDefaults();
		}

		/// <summary>
		/// Counts the members of GeoLocationIPProvider, four here; the all-provider IP lookup uses
		/// this count as its loop bound.
		/// </summary>
		public int GetGeoLocationIPProviderCount()
		{
			return Enum.GetNames(typeof(DetectGeoLocation.GeoLocationIPProvider)).Length;
		}

		public int GetGeoLocationNameProviderCount()
		{
			return Enum.GetNames(typeof(DetectGeoLocation.GeoLocationNameProvider)).Length;
		}

		public List<DetectGeoLocation.GeoLocation> GetGeoLocationByIP(string ipaddress, DetectGeoLocation.GeoLocationIPProvider ipprovider)
		{
			// A null or empty address returns null without any request, so callers of this
			// overload must handle null as well as a list.
			if (string.IsNullOrEmpty(ipaddress))
			{
				return null;
			}
			return this.QueryIpProvider(ipaddress, ipprovider);
		}

		/// <summary>
		/// Each provider contributes at most one location, so if two of the four providers succeed
		/// the list has two entries. Unlike the single-provider overload, this one returns an empty
		/// list rather than null when nothing is found.
		/// </summary>
		public List<DetectGeoLocation.GeoLocation> GetGeoLocationByIP(string ipaddress)
		{
			List<DetectGeoLocation.GeoLocation> locations = new List<DetectGeoLocation.GeoLocation>();
			// Casting the index back to the enum relies on the members keeping their default
			// values 0, 1, 2 and 3; an explicit value on a member would skip that provider or
			// produce an undefined one.
			for (int i = 0; i < this.GetGeoLocationIPProviderCount(); i++)
			{
				List<DetectGeoLocation.GeoLocation> found = this.GetGeoLocationByIP(ipaddress, (DetectGeoLocation.GeoLocationIPProvider)i);
				// A null means the request failed or the parsed location was rejected, so that
				// provider adds nothing.
				if (found != null)
				{
					locations.AddRange(found);
				}
			}
			return locations;
		}

		public List<DetectGeoLocation.GeoLocation> GetGeoLocationByName(string city, DetectGeoLocation.GeoLocationNameProvider nameprovider)
		{
			if (string.IsNullOrEmpty(city))
			{
				return null;
			}
			return this.QueryNameProvider(city, nameprovider);
		}

		public List<DetectGeoLocation.GeoLocation> GetGeoLocationByName(string city)
		{
			// This loop calls QueryNameProvider directly rather than the checked overload, so a
			// null or empty city reaches the request code; anything that throws there is caught
			// and becomes null.
			List<DetectGeoLocation.GeoLocation> locations = new List<DetectGeoLocation.GeoLocation>();
			for (int i = 0; i < this.GetGeoLocationNameProviderCount(); i++)
			{
				List<DetectGeoLocation.GeoLocation> found = this.QueryNameProvider(city, (DetectGeoLocation.GeoLocationNameProvider)i);
				if (found != null)
				{
					locations.AddRange(found);
				}
			}
			return locations;
		}

		public int Timeout
		{
			get
			{
				return this.timeout;
			}
			set
			{
				this.timeout = value;
			}
		}

		public NetworkCredential Credential
		{
			get
			{
				return this.credential;
			}
			set
			{
				this.credential = value;
			}
		}

		/// <summary>
		/// A location counts only when City is non-empty and its lowercase form does not contain
		/// the string returned by IntegrityGuard.ba. A result with coordinates but no city is
		/// therefore dropped.
		/// </summary>
		internal bool IsValidLocation(DetectGeoLocation.GeoLocation location)
		{
			return !string.IsNullOrEmpty(location.City) && !location.City.ToLower().Contains(IntegrityGuard.ba(-715001815));
		}

		/// <summary>
		/// Fills a single GeoLocation from whichever recognised elements the reply contains, and a
		/// later element with the same name overwrites an earlier value. Returns a one-item list,
		/// or null on any exception or when the location fails IsValidLocation.
		/// </summary>
		internal List<DetectGeoLocation.GeoLocation> QueryIpProvider(string ipaddress, DetectGeoLocation.GeoLocationIPProvider provider)
		{
			string url = string.Empty;
			// The second IP provider's reply is decoded with Encoding.Default and the others with
			// UTF-8.
			Encoding encoding = Encoding.Default;
			switch (provider)
			{
				case DetectGeoLocation.GeoLocationIPProvider.CDyne:
					// Each format string returned by IntegrityGuard.ba receives the address as its
					// {0} argument.
					url = string.Format(IntegrityGuard.ba(-715001793), ipaddress);
					encoding = Encoding.UTF8;
					break;
				case DetectGeoLocation.GeoLocationIPProvider.HostIP:
					url = string.Format(IntegrityGuard.ba(-715001783), ipaddress);
					encoding = Encoding.Default;
					break;
				case DetectGeoLocation.GeoLocationIPProvider.FreeGeoIP:
					url = string.Format(IntegrityGuard.ba(-715001713), ipaddress);
					encoding = Encoding.UTF8;
					break;
				case DetectGeoLocation.GeoLocationIPProvider.GeoPlugin:
					url = string.Format(IntegrityGuard.ba(-715001624), ipaddress);
					encoding = Encoding.UTF8;
					break;
			}
			List<DetectGeoLocation.GeoLocation> result;
			try
			{
				DetectGeoLocation.GeoLocation location = new DetectGeoLocation.GeoLocation();
				List<DetectGeoLocation.GeoLocation> locations = new List<DetectGeoLocation.GeoLocation>();
				WebTimeoutClient client = new WebTimeoutClient();
				client.Timeout = this.Timeout;
				client.Credentials = this.Credential;
				Stream stream = null;
				try
				{
					stream = client.OpenRead(new Uri(url));
					if (stream != null)
					{
						XmlTextReader reader = new XmlTextReader(new StreamReader(stream, encoding));
						// A null XmlResolver stops the reader from fetching external DTDs or
						// entities named in the reply. WhitespaceHandling.None drops
						// whitespace-only nodes.
						reader.XmlResolver = null;
						reader.WhitespaceHandling = WhitespaceHandling.None;
						while (reader.Read())
						{
							// Only start elements carry data here; text, end tags and other nodes
							// are passed over.
							if (reader.NodeType != XmlNodeType.Element)
							{
								continue;
							}
							switch (provider)
							{
								case DetectGeoLocation.GeoLocationIPProvider.CDyne:
									// These ifs are not else-chained and each re-reads
									// reader.Name. After a match, ReadElementContentAsString
									// leaves the reader on the node after the end tag, which a
									// later if in the same pass may then match. Names are
									// lowercased first, so the comparison ignores the case of the
									// reply.
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001633))
									{
										location.City = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001648))
									{
										location.Country = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001562))
									{
										// Country codes are stored as sent, while city, country
										// and region names go through Conversion.Capitalize.
										location.CountryCode = reader.ReadElementContentAsString();
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001552))
									{
										location.Latitude = Conversion.ToDouble(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001599))
									{
										location.Longitude = Conversion.ToDouble(reader.ReadElementContentAsString());
									}
									break;
								case DetectGeoLocation.GeoLocationIPProvider.HostIP:
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001583))
									{
										location.City = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001498))
									{
										location.Country = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001488))
									{
										location.CountryCode = reader.ReadElementContentAsString();
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001508))
									{
										// Longitude comes first in this element: "12.5,41.9" gives
										// Longitude 12.5 and Latitude 41.9, and text without a
										// comma leaves both at 0.
										string coordinates = reader.ReadElementContentAsString();
										string[] parts = coordinates.Split(new char[] { ',' });
										if (parts.Length > 1)
										{
											location.Longitude = Conversion.ToDouble(parts[0]);
											location.Latitude = Conversion.ToDouble(parts[1]);
										}
									}
									break;
								case DetectGeoLocation.GeoLocationIPProvider.FreeGeoIP:
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001633))
									{
										location.City = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001498))
									{
										location.Country = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001562))
									{
										location.CountryCode = reader.ReadElementContentAsString();
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001430))
									{
										location.Region = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001552))
									{
										location.Latitude = Conversion.ToDouble(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001599))
									{
										location.Longitude = Conversion.ToDouble(reader.ReadElementContentAsString());
									}
									break;
								case DetectGeoLocation.GeoLocationIPProvider.GeoPlugin:
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001415))
									{
										location.City = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001468))
									{
										location.Country = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001368))
									{
										location.CountryCode = reader.ReadElementContentAsString();
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001396))
									{
										location.Region = Conversion.Capitalize(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001391))
									{
										location.Latitude = Conversion.ToDouble(reader.ReadElementContentAsString());
									}
									if (reader.Name.ToLower() == IntegrityGuard.ba(-715001288))
									{
										location.Longitude = Conversion.ToDouble(reader.ReadElementContentAsString());
									}
									break;
							}
						}
						stream.Dispose();
					}
				}
				finally
				{
					// Runs whether or not parsing threw, so the stream and client are released on
					// the error path too; the stream may already have been disposed above.
					if (stream != null)
					{
						stream.Dispose();
					}
					client.Dispose();
				}
				// Validation happens once, after the whole reply has been read.
				if (this.IsValidLocation(location))
				{
					locations.Add(location);
				}
				// An empty list is returned as null, so null is the single "nothing found" value
				// of this method.
				result = (locations.Count > 0) ? locations : null;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Unlike the IP query, one reply can yield several locations, each built from its own
		/// element or element group and validated separately.
		/// </summary>
		internal List<DetectGeoLocation.GeoLocation> QueryNameProvider(string city, DetectGeoLocation.GeoLocationNameProvider provider)
		{
			string url = string.Empty;
			switch (provider)
			{
				case DetectGeoLocation.GeoLocationNameProvider.MSN:
					// Encoding the city keeps spaces and reserved characters intact in the query
					// string; for example, "New York" becomes "New+York".
					url = string.Format(IntegrityGuard.ba(-715001342), WebUtility.UrlEncode(city));
					break;
				case DetectGeoLocation.GeoLocationNameProvider.Google:
					url = string.Format(IntegrityGuard.ba(-715001264), WebUtility.UrlEncode(city));
					break;
			}
			List<DetectGeoLocation.GeoLocation> result;
			try
			{
				DetectGeoLocation.GeoLocation location = new DetectGeoLocation.GeoLocation();
				List<DetectGeoLocation.GeoLocation> locations = new List<DetectGeoLocation.GeoLocation>();
				WebTimeoutClient client = new WebTimeoutClient();
				client.Timeout = this.Timeout;
				client.Credentials = this.Credential;
				// Holds the text of the latest value element in the second name provider's reply
				// until a following type element says which field it belongs to.
				string value = string.Empty;
				Stream stream = null;
				try
				{
					stream = client.OpenRead(new Uri(url));
					if (stream != null)
					{
						XmlTextReader reader = new XmlTextReader(new StreamReader(stream, Encoding.UTF8));
						reader.XmlResolver = null;
						reader.WhitespaceHandling = WhitespaceHandling.None;
						while (reader.Read())
						{
							switch (provider)
							{
								case DetectGeoLocation.GeoLocationNameProvider.MSN:
									// Each matching element is a complete result held in
									// attributes, so a fresh GeoLocation is created for it and
									// checked immediately.
									if (reader.NodeType == XmlNodeType.Element && reader.Name.ToLower() == IntegrityGuard.ba(-715001198))
									{
										location = new DetectGeoLocation.GeoLocation();
										reader.MoveToAttribute(IntegrityGuard.ba(-715001120));
										location.Latitude = Conversion.ToDouble(reader.Value);
										reader.MoveToAttribute(IntegrityGuard.ba(-715001094));
										location.Longitude = Conversion.ToDouble(reader.Value);
										reader.MoveToAttribute(IntegrityGuard.ba(-715001137));
										location.PostalCode = reader.Value;
										reader.MoveToAttribute(IntegrityGuard.ba(-715001123));
										location.City = reader.Value;
										reader.MoveToAttribute(IntegrityGuard.ba(-715001049));
										// Every occurrence of the string returned by
										// IntegrityGuard.ba is removed from the attribute value.
										location.CityCode = reader.Value.Replace(IntegrityGuard.ba(-715001079), string.Empty);
										// Returns the reader from the last attribute to the
										// element itself before the loop reads on.
										reader.MoveToElement();
										if (this.IsValidLocation(location))
										{
											locations.Add(location);
										}
									}
									break;
								case DetectGeoLocation.GeoLocationNameProvider.Google:
									// A location is assembled across the children of a container
									// element: it is created fresh at the container's start tag
									// and added at its end tag.
									if (reader.NodeType == XmlNodeType.Element)
									{
										if (reader.Name.ToLower() == IntegrityGuard.ba(-715001085))
										{
											location = new DetectGeoLocation.GeoLocation();
										}
										if (reader.Name.ToLower() == IntegrityGuard.ba(-715001066))
										{
											value = reader.ReadElementContentAsString();
										}
										if (reader.Name.ToLower() == IntegrityGuard.ba(-715000986))
										{
											// The type text is lowercased and compared with known
											// kinds, which decide whether the pending value
											// becomes City, Country, Area, Region or PostalCode.
											string type = reader.ReadElementContentAsString().ToLower();
											if (type == IntegrityGuard.ba(-715000965))
											{
												location.City = value;
											}
											else if (type == IntegrityGuard.ba(-715001648))
											{
												location.Country = value;
											}
											else if (type == IntegrityGuard.ba(-715001016))
											{
												// Area is kept only when it differs from the city
												// ignoring case: a value of "Paris" with City
												// "paris" leaves Area unset. This check depends on
												// the city having appeared earlier in the same
												// group.
												if (location.City == null || value.ToLower() != location.City.ToLower())
												{
													location.Area = value;
												}
											}
											else if (type == IntegrityGuard.ba(-715000918))
											{
												if (location.City == null || value.ToLower() != location.City.ToLower())
												{
													location.Region = value;
												}
											}
											else if (type == IntegrityGuard.ba(-715000956))
											{
												location.PostalCode = value;
											}
										}
										if (reader.Name.ToLower() == IntegrityGuard.ba(-715001120))
										{
											location.Latitude = Conversion.ToDouble(reader.ReadElementContentAsString());
										}
										if (reader.Name.ToLower() == IntegrityGuard.ba(-715000938))
										{
											location.Longitude = Conversion.ToDouble(reader.ReadElementContentAsString());
										}
									}
									else if (reader.NodeType == XmlNodeType.EndElement)
									{
										// The container has closed, so the assembled location is
										// complete and is kept if valid.
										if (reader.Name.ToLower() == IntegrityGuard.ba(-715001085) && this.IsValidLocation(location))
										{
											locations.Add(location);
										}
									}
									break;
							}
						}
						stream.Dispose();
					}
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
					client.Dispose();
				}
				result = (locations.Count > 0) ? locations : null;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		internal void ApplyDefaults()
		{
			// The same 30000 value is handed to WebTimeoutClient.Timeout on every query.
			this.Timeout = 30000;
		}

		public enum GeoLocationDetectionType
		{
			IP,
			Name
		}

		/// <summary>
		/// Member order fixes the order of results in the all-provider IP lookup, which walks these
		/// values from 0 upward.
		/// </summary>
		public enum GeoLocationIPProvider
		{
			CDyne,
			HostIP,
			FreeGeoIP,
			GeoPlugin
		}

		public enum GeoLocationNameProvider
		{
			MSN,
			Google
		}

		/// <summary>
		/// Unset coordinates stay 0 and unset strings stay null, and which fields get filled
		/// depends on the provider. IP providers never set PostalCode, Area or CityCode. Only the
		/// attribute-based name provider sets CityCode, and only the grouped one sets Area.
		/// </summary>
		public class GeoLocation
		{
			public double Latitude { get; set; }

			public double Longitude { get; set; }

			public string Country { get; set; }

			public string CountryCode { get; set; }

			public string Region { get; set; }

			public string City { get; set; }

			public string PostalCode { get; set; }

			public string Area { get; set; }

			public string CityCode { get; set; }
		}
	}
}
