/*
 * A ThreadScope tagged with a UIBuildingContextType, which EntityUIBuilder opens in using blocks
 * around its load and save loops.
 */
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.UIBuilding
{
	public class UIBuildingContext : ThreadScope<UIBuildingContext>
	{
		private readonly UIBuildingContextType type;
		
		public UIBuildingContext(UIBuildingContextType type)
		{
			this.type = type;
			
			// Runs only after type is assigned.
			InitializeScope();
		}

		public UIBuildingContextType Type
		{
			get {
				return type;
			}
		}
	}
}
