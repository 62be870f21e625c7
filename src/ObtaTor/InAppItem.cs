using System;

namespace ObtaTor
{
	/// <summary>
	/// One in-app product of InAppData: its store id, currency and price.
	/// </summary>
	[Serializable]
	public class InAppItem
	{
		public string product_id;

		public string currency;

		public float price;
	}
}
