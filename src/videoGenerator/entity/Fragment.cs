/*
 * Holds the data for one fragment: position, key material and key URI, time, URL, request headers,
 * range and a request flag. It has no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace videoGenerator.entity
{
	public class Fragment
	{
		private int index;

		/// <summary>
		/// The Key and IV getters return the stored arrays themselves, not copies, so a caller's
		/// changes show up wherever the fragment is shared.
		/// </summary>
		private byte[] key;

		private string keyUri;

		private byte[] iv;

		private double time;

		private string url;

		private bool needRequest;

		private string name;

		private int sn;

		/// <summary>
		/// Stored by reference, so the same dictionary may be shared with other fragments or
		/// callers.
		/// </summary>
		private Dictionary<string, string> headers;

		private string range;

		public int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		public byte[] Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public string KeyURI
		{
			get
			{
				return keyUri;
			}
			set
			{
				keyUri = value;
			}
		}

		public byte[] IV
		{
			get
			{
				return iv;
			}
			set
			{
				iv = value;
			}
		}

		public double Time
		{
			get
			{
				return time;
			}
			set
			{
				time = value;
			}
		}

		public string URL
		{
			get
			{
				return url;
			}
			set
			{
				url = value;
			}
		}

		public bool NeedRequest
		{
			get
			{
				return needRequest;
			}
			set
			{
				needRequest = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public int Sn
		{
			get
			{
				return sn;
			}
			set
			{
				sn = value;
			}
		}

		public Dictionary<string, string> Headers
		{
			get
			{
				return headers;
			}
			set
			{
				headers = value;
			}
		}

		public string Range
		{
			get
			{
				return range;
			}
			set
			{
				range = value;
			}
		}
	}
}
