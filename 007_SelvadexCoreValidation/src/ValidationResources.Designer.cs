namespace Selvadex.Core.Validation {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ValidationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ValidationResources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selvadex.Core.Validation.ValidationResources", typeof(ValidationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение {0} не может быть нулевым.
        /// </summary>
        public static string VAL_CANNOT_BE_NULL {
            get {
                return ResourceManager.GetString("VAL_CANNOT_BE_NULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение {0} не может быть приведно к типу {1}.
        /// </summary>
        public static string VAL_INVALID_VALUE_TYPE {
            get {
                return ResourceManager.GetString("VAL_INVALID_VALUE_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Длина значения {0} больше чем {1} символов.
        /// </summary>
        public static string VAL_LENGTH_EXCEEDED {
            get {
                return ResourceManager.GetString("VAL_LENGTH_EXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Длина значения {0} меньше чем {1} символов.
        /// </summary>
        public static string VAL_LENGTH_INSUFFICIENT {
            get {
                return ResourceManager.GetString("VAL_LENGTH_INSUFFICIENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение {0} больше чем {1}.
        /// </summary>
        public static string VAL_MAXIMUM_EXCEEDED {
            get {
                return ResourceManager.GetString("VAL_MAXIMUM_EXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение {0} меньше чем {1}.
        /// </summary>
        public static string VAL_MINIMUM_EXCEEDED {
            get {
                return ResourceManager.GetString("VAL_MINIMUM_EXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение {0} не меньше или не равно {1}.
        /// </summary>
        public static string VAL_NOT_LESS_THAN_OR_EQUAL {
            get {
                return ResourceManager.GetString("VAL_NOT_LESS_THAN_OR_EQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Для значения {0} превышена точность {1}.
        /// </summary>
        public static string VAL_PRECISION_EXCEEDED {
            get {
                return ResourceManager.GetString("VAL_PRECISION_EXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Значение {0} не соответствует регулярному выражению {1}.
        /// </summary>
        public static string VAL_REG_EX_MISMATCH {
            get {
                return ResourceManager.GetString("VAL_REG_EX_MISMATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Указанный масштаб {0} имеет больше знаков чем указанная точность {1}.
        /// </summary>
        public static string VAL_SCALE_EXCEEDED {
            get {
                return ResourceManager.GetString("VAL_SCALE_EXCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Для значения {0} превышен максимум символов {1}.
        /// </summary>
        public static string VAL_TOTAL_DIGITS_EXCEEDED {
            get {
                return ResourceManager.GetString("VAL_TOTAL_DIGITS_EXCEEDED", resourceCulture);
            }
        }
    }
}
