/*
 * A HromadnyLecivyPripravek that is registered when built without arguments but unregistered
 * through its UI constructor.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using System;

namespace Daltetec.ElRecept.Model.Recepty
{
	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class INNLecivyPripravek : HromadnyLecivyPripravek
	{
		public INNLecivyPripravek()
			: base()
		{
		}

		public INNLecivyPripravek(bool proUI)
			: base(proUI, false)
		{
		}
	}
}
