/*
 * Two selectable languages, each captioned by its key in the Common resources.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Business.Signer.Resources;

namespace Daltetec.ElRecept.Business.Signer.Model
{
	public enum Language
	{
		[ResourceEnumUIMetadata( typeof( Common ), CaptionKey = "CZECH" )]
		cs_CZ,

		[ResourceEnumUIMetadata( typeof( Common ), CaptionKey = "ENGLISH" )]
		en_US
	}
}
