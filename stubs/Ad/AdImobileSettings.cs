// Stand-in for the ad framework's i-mobile settings (AdSettings.Imobile.AdImobileSettings): the
// ids the i-mobile banner registers with. Empty ids: there is no ad account offline.
using System;
using UnityEngine;

namespace AdSettings.Imobile
{
	/// <summary>i-mobile account ids and inline spot settings.</summary>
	[Serializable]
	public class AdImobileSettings
	{
		/// <summary>Test mode of a spot.</summary>
		public enum TestMode
		{
			ON,
		}

		/// <summary>One inline ad spot.</summary>
		[Serializable]
		public class AdInlineInfo
		{
			[SerializeField] TestMode test_mode = TestMode.ON;
			[SerializeField] string spot_id = "";
			[SerializeField] IMobileSdkAdsUnityPlugin.AdAlignPosition align = IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER;
			[SerializeField] IMobileSdkAdsUnityPlugin.AdValignPosition valign = IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM;

			/// <summary>Test mode of the spot.</summary>
			public TestMode GetTestMode { get { return test_mode; } }
			/// <summary>Spot id.</summary>
			public string GetSpotID { get { return spot_id; } }
			/// <summary>Horizontal placement.</summary>
			public IMobileSdkAdsUnityPlugin.AdAlignPosition GetAdAlign { get { return align; } }
			/// <summary>Vertical placement.</summary>
			public IMobileSdkAdsUnityPlugin.AdValignPosition GetAdValign { get { return valign; } }
		}

		[SerializeField] string partner_id = "";
		[SerializeField] string media_id = "";

		/// <summary>Partner id of the account.</summary>
		public string GetPartnerID { get { return partner_id; } }
		/// <summary>Media id of the app.</summary>
		public string GetMediaID { get { return media_id; } }
	}
}
