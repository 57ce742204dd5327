/*
 * Supplies display metadata for a single named value of an enum type. Caption and description
 * resources are looked up in the enum's own assembly, under a base name equal to the enum's full
 * name.
 */
using System;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Metadata
{
    public class EnumUIMetadata : UIMetadata
    {
        #region Fields
        private readonly Type enumType;

        private readonly string enumValueName;
        #endregion

        #region Constructors
        [Assert]
        public EnumUIMetadata(Type enumType, [AssertNotNullEmpty] string enumValueName)
        {
            this.enumType = enumType;
            this.enumValueName = enumValueName;
        }
        #endregion

        # region Properties

        public Type EnumType
        {
            get { return enumType; }
        }

        public string EnumValueName
        {
            get { return enumValueName; }
        }
        #endregion

        #region Overrides

        protected override string DefaultResourceBaseName
        {
            get { return EnumType.FullName; }
        }

        protected override string DefaultCaptionResourceKey
        {
            // For enum Shop.Status and value Open the key is "Shop.Status.Open.CAPTION", so each
            // value of one enum has a separate key within the same resource base.
            get { return string.Format("{0}.{1}.CAPTION", EnumType.FullName, EnumValueName); }
        }

        protected override string DefaultDescriptionResourceKey
        {
            get { return string.Format("{0}.{1}.DESCRIPTION", EnumType.FullName, EnumValueName); }
        }

        protected override System.Reflection.Assembly DefaultResourceAssembly
        {
            get { return EnumType.Assembly; }
        }
        #endregion
    }
}
