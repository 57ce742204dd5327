using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI;
using Selvadex.Core.Resources;
using Selvadex.Core.Utils;

namespace Selvadex.Core.Web.UI
{
    #region JavaScriptTextWriter

    public class JavaScriptTextWriter : TextWriter
    {
        #region ExpressionType enum

        /// <summary>
        /// Describes the last expression type defined by the JavaScriptTextWriter.
        /// </summary>
        public enum ExpressionType
        {
            #region Undefined

            /// <summary>
            /// Undefined expression.
            /// </summary>
            Undefined,

            #endregion

            #region Function

            /// <summary>
            /// Function expression.
            /// </summary>
            Function,

            #endregion

            #region Json

            /// <summary>
            /// Json expression.
            /// </summary>
            Json,

            #endregion

            #region JsonProperty

            /// <summary>
            /// JsonProperty expression.
            /// </summary>
            JsonProperty,

            #endregion

            #region Collection

            /// <summary>
            /// Collection expression.
            /// </summary>
            Collection,

            #endregion

            #region FunctionInvoke

            /// <summary>
            /// Function invoking expression.
            /// </summary>
            FunctionInvoke
            #endregion
        }

        #endregion


        #region Fields (3)

        /// <summary>
        /// Stores the TextWriter.
        /// </summary>
        private readonly TextWriter writer;

        /// <summary>
        /// Stores the indention level.
        /// </summary>
        private int indent;

        /// <summary>
        /// Stores expression to easily verify correctness of writing.
        /// </summary>
        private readonly Stack<ExpressionType> expressionStack = new Stack<ExpressionType>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptTextWriter"/> class.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="tabString">The tab string.</param>
        public JavaScriptTextWriter(TextWriter writer, string tabString)
            : base(CultureInfo.InvariantCulture)
        {
            this.writer = writer;
            TabString = tabString;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptTextWriter"/> class.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public JavaScriptTextWriter(TextWriter writer)
            : this(writer, "\t")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptTextWriter"/> class.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="customParameter">The custom parameter.</param>
        public JavaScriptTextWriter(TextWriter writer, object customParameter)
            : this(writer, "\t")
        {
            CustomParameter = customParameter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptTextWriter"/> class.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="indent">The indent.</param>
        public JavaScriptTextWriter(TextWriter writer, int indent)
            : this(writer, "\t")
        {
            Indent = indent;
        }

        #region Properties (6)

        public static Action<JavaScriptTextWriter, object> CustomScriptAttributesRenderer { get; set; }

        /// <summary>
        /// Gets or sets the indent.
        /// </summary>
        /// <value>
        /// The indent.
        /// </value>
        public int Indent
        {
            get { return indent; }
            set { indent = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// Gets or sets the tab string.
        /// </summary>
        /// <value>
        /// The tab string.
        /// </value>
        public string TabString { get; set; }


        /// <summary>
        /// Returns a string terminator for the end of each line.
        /// </summary>
        public override string NewLine
        {
            get { return writer.NewLine; }
            set { writer.NewLine = value; }
        }

        /// <summary>
        /// Gets <see cref="T:System.Text.Encoding"/> in which output is written.
        /// </summary>
        public override Encoding Encoding
        {
            get { return writer.Encoding; }
        }

        /// <summary>
        /// Gets the custom parameter.
        /// </summary>
        /// <value>
        /// The custom parameter.
        /// </value>
        public object CustomParameter { get; set; }

        #endregion

        /// <summary>
        /// Renders the begin script tag.
        /// </summary>
        /// <param name="customAttributesRenderer">The custom attributes renderer.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginScriptTag(Action<JavaScriptTextWriter, object> customAttributesRenderer = null)
        {
            Write("<script type=\"text/javascript\" ");
            if (customAttributesRenderer != null) {
                customAttributesRenderer(this, CustomParameter);
            }
            else if (CustomScriptAttributesRenderer != null) {
                CustomScriptAttributesRenderer(this, CustomParameter);
            }
            WriteLine(">");
            return this;
        }

        /// <summary>
        /// Renders the end script tag.
        /// </summary>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderEndScriptTag()
        {
            WriteLine("</script>");
            return this;
        }

        /// <summary>
        /// Renders opening of the Json data.
        /// </summary>
        /// <returns>The current instance of this object.</returns>
        public virtual JavaScriptTextWriter RenderBeginJson()
        {
            WriteLine("{");
            PushExpressionToStack(ExpressionType.Json);

            return this;
        }

        /// <summary>
        /// Renders closing of the Json data.
        /// </summary>
        /// <returns>The current instance of this object.</returns>
        public virtual JavaScriptTextWriter RenderEndJson()
        {
            if (CheckCurrentExpression(ExpressionType.Json, ExpressionType.JsonProperty) == ExpressionType.JsonProperty) {
                    PopExpressionToStack(ExpressionType.JsonProperty);
            }

            PopExpressionToStack(ExpressionType.Json);
            
            WriteLine();
            WriteIndent();
            writer.Write("}");

            return this;
        }

        /// <summary>
        /// Writes the json key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The current instance of this object.</returns>
        public virtual JavaScriptTextWriter WriteJsonKey(string key)
        {
            if (CheckCurrentExpression(ExpressionType.Json, ExpressionType.JsonProperty) == ExpressionType.JsonProperty) {
                writer.WriteLine(",");
            } else {
                PushExpressionToStack(ExpressionType.JsonProperty);
            }
            WriteIndent();
            writer.Write("\"{0}\":", key);

            return this;
        }

        /// <summary>
        /// Renders opening of the anonymous array.
        /// </summary>
        /// <returns>The current instance of this object.</returns>
        public virtual JavaScriptTextWriter RenderBeginCollection()
        {
            WriteLine("[");
            PushExpressionToStack(ExpressionType.Collection);

            return this;
        }

        /// <summary>
        /// Renders closing of the anonymous array.
        /// </summary>
        /// <returns>The current instance of this object.</returns>
        public virtual JavaScriptTextWriter RenderEndCollection()
        {
            PopExpressionToStack(ExpressionType.Collection);

            WriteLine();
            WriteIndent();
            writer.Write("]");

            return this;
        }

        /// <summary>
        /// Renders the begin anonym function.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginAnonymFunction(params string[] arguments)
        {
            WriteLineIndented(string.Format("function({0})", string.Join(", ", arguments)));
            WriteLineIndented("{");
            PushExpressionToStack(ExpressionType.Function);

            return this;
        }

        /// <summary>
        /// Renders the begin anonym function.
        /// </summary>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginAutoInvokeFunction()
        {
            WriteLineIndented("(function()");
            WriteLineIndented("{");
            PushExpressionToStack(ExpressionType.Function);

            return this;
        }


        /// <summary>
        /// Renders the begin function.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginFunction(string name, params string[] arguments)
        {
            WriteLineIndented(string.Format("function {1}({0})", string.Join(", ", arguments), name));
            WriteLineIndented("{");
            PushExpressionToStack(ExpressionType.Function);
            return this;
        }

        /// <summary>
        /// Renders the end function.
        /// </summary>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderEndFunction()
        {
            PopExpressionToStack(ExpressionType.Function);

            WriteIndent();
            writer.Write("}");

            return this;
        }

        /// <summary>
        /// Renders the end auto invoke function.
        /// </summary>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderEndAutoInvokeFunction()
        {
            PopExpressionToStack(ExpressionType.Function);

            WriteIndent();
            writer.WriteLine("})();");

            return this;
        }

        /// <summary>
        /// Writes the end of statement.
        /// </summary>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter WriteEndOfStatement()
        {
            writer.WriteLine(";");
            return this;
        }

        /// <summary>
        /// Writes the function call.
        /// </summary>
        /// <param name="selector">The selector.</param>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="argument">The argument.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter WriteJQueryFunctionCall(string selector, string functionName, object argument = null)
        {
            WriteIndent();
            writer.Write("$( \"{0}\" ).{1}( ", selector, functionName);
            RenderArgument(argument);
            writer.Write(" )");

            return this;
        }

        /// <summary>
        /// Writes the function call.
        /// </summary>
        /// <param name="selector">The selector.</param>
        /// <param name="functionName">Name of the function.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginJQueryFunctionCall(string selector, string functionName)
        {
            if (selector == null) {
                return this.RenderBeginJQueryFunctionCall(functionName);
            }

            if (selector != "document" && selector != "window") {
                selector = "\"" + selector + "\"";
            }

            WriteIndent();
            writer.Write("$( {0} ).{1}( ", selector, functionName);
            PushExpressionToStack(ExpressionType.FunctionInvoke);
            return this;
        }

        /// <summary>
        /// Writes the function call.
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginJQueryFunctionCall(string functionName)
        {
            WriteIndent();
            writer.Write("$.{0}( ", functionName);
            PushExpressionToStack(ExpressionType.FunctionInvoke);
            return this;
        }

        public JavaScriptTextWriter RenderBeginJQueryDocumentReady()
        {
            return this.RenderBeginJQueryFunctionCall("document", "ready").RenderBeginAnonymFunction();
        }

        public JavaScriptTextWriter RenderEndJQueryDocumentReady()
        {
            return this.RenderEndFunction().RenderEndFunctionCall();
        }

        /// <summary>
        /// Writes the function call.
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderBeginFunctionCall(string functionName)
        {
            PushExpressionToStack(ExpressionType.FunctionInvoke);
            writer.Write("{0}(", functionName);
            return this;
        }

        /// <summary>
        /// Writes the function call.
        /// </summary>
        /// <returns>
        /// The current instance of this writer.
        /// </returns>
        public virtual JavaScriptTextWriter RenderEndFunctionCall()
        {
            PopExpressionToStack(ExpressionType.FunctionInvoke);
            writer.Write(")");
            return this;
        }

        public JavaScriptTextWriter RenderAjaxCall(string url, string dataExpression, bool cache, string type, string successBody, string errorBody, string completeBody)
        {
            RenderBeginJQueryFunctionCall(null, "ajax")
                .RenderBeginJson();

            WriteJsonKey("url")
                .WriteLiteral(url);
            if (!string.IsNullOrEmpty(dataExpression)) {
                WriteJsonKey("data")
                    .Write(dataExpression);
            }
            WriteJsonKey("cache")
                .Write(cache);
            WriteJsonKey("type")
                .WriteLiteral(type);

            if (!string.IsNullOrEmpty(successBody)) {
                WriteJsonKey("success")
                    .RenderBeginAnonymFunction("html");
                WriteLineIndented(successBody);
                RenderEndFunction();
            }
            if (!string.IsNullOrEmpty(errorBody)) {
                WriteJsonKey("error")
                    .RenderBeginAnonymFunction("a", "b", "c");
                WriteLineIndented(errorBody);
                RenderEndFunction();
            }
            if (!string.IsNullOrEmpty(completeBody)) {
                WriteJsonKey("complete")
                    .RenderBeginAnonymFunction();
                WriteLineIndented(completeBody);
                RenderEndFunction();
            }

            RenderEndJson();
            RenderEndFunctionCall();

            return this;
        }

        /// <summary>
        /// Writes a character to the text string or stream.
        /// </summary>
        /// <param name="value">The character to write to the text stream. </param>
        /// <exception cref="T:System.ObjectDisposedException">The <see cref="T:System.IO.TextWriter"/> is closed. </exception>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs. </exception>
        public override void Write(char value)
        {
            writer.Write(value);
        }

        public virtual void WriteLiteral(string value)
        {
            writer.Write("\"{0}\"", value?.Replace("\\", "\\\\").Replace("\"", "\\\""));
        }

        public override void Write(bool value)
        {
            this.writer.Write(value.ToString().ToLower());
        }

        /// <summary>
        /// Writes the indented.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void WriteIndented(string value)
        {
            WriteIndent();
            base.Write(value);
        }

        /// <summary>
        /// Writes the line indented.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void WriteLineIndented(string value)
        {
            WriteIndent();
            base.WriteLine(value);
        }

        /// <summary>
        /// Writes the indent.
        /// </summary>
        protected virtual void WriteIndent()
        {
            for (var i = 0; i < indent; i++) {
                writer.Write(TabString);
            }
        }

        /// <summary>
        /// Renders the generic argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        protected void RenderArgument(object argument)
        {
            if (argument == null) {
                writer.Write("");
                return;
            }

            if (argument is string) {
                writer.Write("'{0}'", ((string)argument).Replace("\\", "\\\\").Replace("'", "\\'"));
                return;
            }

            RenderJson(argument);
        }

        /// <summary>
        /// Renders the json.
        /// </summary>
        /// <param name="o">The o.</param>
        protected void RenderJson(object o)
        {
            var serializer = new JavaScriptSerializer();
            writer.Write(serializer.Serialize(o));
        }

        /// <summary>
        /// Pushes the expression to stack.
        /// </summary>
        /// <param name="expressionType">Type of the expression.</param>
        protected void PushExpressionToStack(ExpressionType expressionType)
        {
            expressionStack.Push(expressionType);

            if (!expressionType.IsIn(ExpressionType.JsonProperty, ExpressionType.FunctionInvoke)) {
                Indent++;
            }
        }

        /// <summary>
        /// Pops the expression to stack.
        /// </summary>
        /// <param name="expressionType">Type of the expression.</param>
        /// <exception cref="System.IO.IOException">invalid expression type to close specified</exception>
        protected void PopExpressionToStack(ExpressionType expressionType)
        {
            var value = expressionStack.Pop();
            if (value != expressionType)
                throw new IOException(string.Format("Invalid expression to close specified. Last expression is '{0}'.", value));

            if (!expressionType.IsIn(ExpressionType.JsonProperty, ExpressionType.FunctionInvoke)) {
                Indent--;
            }
        }

        /// <summary>
        /// Checks the type of the current expression.
        /// </summary>
        /// <param name="expressionType">Type of the expression.</param>
        protected ExpressionType CheckCurrentExpression(params ExpressionType[] expressionType)
        {
            var expression = ExpressionType.Undefined;

            if (expressionStack.Count == 0 || !expressionType.Contains(expression = expressionStack.Peek())) {
                throw new IOException(string.Format("Invalid expression type found for given operation. The current expression is '{0}'.", expression));
            }

            return expression;
        }
        

      
    }

    #endregion
}
