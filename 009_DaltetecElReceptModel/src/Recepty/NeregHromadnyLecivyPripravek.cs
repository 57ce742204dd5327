/*
 * A HromadnyLecivyPripravek that is unregistered from either constructor; the parameterless one
 * overwrites the true set by the base.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using System;

namespace Daltetec.ElRecept.Model.Recepty
{
	[Serializable]
	[ResourceEntityUIMetadata(Cultures = "en")]
	public class NeregHromadnyLecivyPripravek : HromadnyLecivyPripravek
	{
		public NeregHromadnyLecivyPripravek()
		{
			this.JeRegistrovany = false;
		}

		public NeregHromadnyLecivyPripravek(bool proUI)
			: base(proUI,false)
		{
			
		}
	}

}
