/*
 * Tests the metadata-driven UI library against small fixture types: a resource-captioned Order
 * with enum states, a Customer with an inline caption, controllers and a view model. The tests
 * cover captions and edit modes, member paths, formatters, type converters, list item loaders,
 * masks and validation. They also cover binding commands to controller actions, building and
 * reading back web forms with table and custom layouts, and handling an action request through an
 * ASP.NET HttpContext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Input;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.Helpers;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Selvadex.Core.UI.Metadata.MaskProviders;
using Selvadex.Core.UI.Metadata.Validators;
using Selvadex.Core.UI.Mvvm;
using Selvadex.Core.UI.Mvvm.Attributes;
using Selvadex.Core.UI.Mvvm.Binding.Converters;
using Selvadex.Core.UI.Mvvm.Commands;
using Selvadex.Core.UI.Mvvm.Exceptions;
using Selvadex.Core.UI.Mvvm.Web;
using Selvadex.Core.UI.Mvvm.Web.Factories;
using Selvadex.Core.UI.Mvvm.Web.Handlers;
using Selvadex.Core.UI.Mvvm.Web.Binding;
using Selvadex.Core.UI.UIBuilding;
using Selvadex.Core.UI.UIBuilding.Web;
using Selvadex.Core.Validation;
using Xunit;
using ListItem = Selvadex.Core.UI.Metadata.ListItemsLoading.ListItem;

namespace Security.Tests.UI
{
    /// <summary>
    /// Captions come from the Order resources. Paid also has a Plural mode, which EnumFormatter
    /// uses when given "Plural".
    /// </summary>
    public enum OrderState
    {
        [ResourceEnumUIMetadata(ResourceBaseName = "Security.Tests.UI.Order")]
        New = 1,

        [ResourceEnumUIMetadata(ResourceBaseName = "Security.Tests.UI.Order", Modes = ResourceEnumModes.Plural)]
        Paid = 2
    }

    /// <summary>Captions come from UI/Order.resx (manifest name Security.Tests.UI.Order).</summary>
    [ResourceEntityUIMetadata]
    public class Order
    {
        /// <summary>
        /// Row and Column place the member in the table layout. Only the four members carrying this
        /// attribute appear in the default metadata, so States and Customer are left out, as the
        /// first test's key list shows.
        /// </summary>
        [ResourceMemberUIMetadata(Row = 0, Column = 0, MaxLength = 5, IsRequired = true)]
        public string Number { get; set; }

        /// <summary>
        /// Validation reports BelowMinValue under 1 and AboveMaxValue over 99.
        /// </summary>
        [ResourceMemberUIMetadata(Row = 1, Column = 0, MinValue = 1, MaxValue = 99)]
        public int Quantity { get; set; }

        /// <summary>
        /// Read-only at member level, so it stays ReadOnly even when the entity is set to Disabled.
        /// </summary>
        [ResourceMemberUIMetadata(Row = 2, Column = 0, EditMode = MemberEditMode.ReadOnly, ListItemsLoader = typeof(EnumItemsLoader))]
        public OrderState? State { get; set; }

        [ResourceMemberUIMetadata(Row = 3, Column = 0)]
        public bool Paid { get; set; }

        /// <summary>
        /// Converts to and from names separated by ';', such as "New;Paid".
        /// </summary>
        [TypeConverter(typeof(ArrayToStringConverter))]
        public OrderState[] States { get; set; }

        public Customer Customer { get; set; }
    }

    [EntityUIMetadata]
    public class Customer
    {
        /// <summary>
        /// Caption given inline rather than from resources. Customer has no Row or Column, which is
        /// why the table layout refuses it.
        /// </summary>
        [MemberUIMetadata(Caption = "Jméno")]
        public string Name { get; set; }
    }

    public enum Payment
    {
        [EnumUIMetadata(Caption = "Hotově")]
        Cash = 1
    }

    public class ShipController : PageController
    {
        public ActionResult Go(string to)
        {
            // Without "to" it returns the text "sent"; with it, a redirect to that URL.
            return to == null ? (ActionResult)Content("sent") : Redirect(to);
        }
    }

    public class ShipControllerFactory : IPageControllerFactory
    {
        /// <summary>
        /// Hands out a new ShipController for any URL.
        /// </summary>
        public IPageController GetPageController(string url) { return new ShipController(); }
        public string ResolveActionUrl(Type pageControllerType, string actionName) { return null; }
    }

    public interface IOrderController
    {
        ActionResult Remove(string item);
    }

    public class OrderController : InputController, IOrderController
    {
        /// <summary>
        /// Records each Remove argument in call order; the command test compares this list.
        /// </summary>
        public readonly List<string> Removed = new List<string>();

        public ActionResult Remove(string item)
        {
            Removed.Add(item);
            return null;
        }

        protected override ActionResult CreateDefaultActionResult()
        {
            // NoResult does nothing when executed.
            return new NoResult();
        }

        private class NoResult : ActionResult
        {
            public override void ExecuteResult(IInputController inputController)
            {
            }
        }
    }

    public class OrderViewModel : ViewModel
    {
        public OrderViewModel() : base(null)
        {
        }

        /// <summary>
        /// RegisterCommands binds this to the controller's Remove action.
        /// </summary>
        [ControllerAction("Remove")]
        public ICommand RemoveCommand { get; set; }

        /// <summary>
        /// Names an action the controller lacks; executing it throws ControllerException.
        /// </summary>
        [ControllerAction("Missing")]
        public ICommand MissingCommand;

        /// <summary>
        /// Gives the tests a way to run RegisterCommands against a given controller.
        /// </summary>
        public void Bind(IInputController controller)
        {
            RegisterCommands(controller);
        }
    }

    public class UITests
    {
        /// <summary>
        /// The Czech culture uses ',' as its decimal separator.
        /// </summary>
        private static readonly CultureInfo Czech = new CultureInfo("cs-CZ");

        [Fact]
        public void Metadata_from_attributes_takes_captions_from_resources_and_edit_modes()
        {
            var metadata = EntityUIMetadata.CreateDefault(typeof(Order));

            // Keys are sorted before comparing, so the dictionary's own order does not matter.
            Assert.Equal(new[] { "Number", "Paid", "Quantity", "State" }, metadata.Members.Keys.OrderBy(k => k));
            Assert.Equal("Objednávka", metadata.Caption);
            Assert.Equal("Číslo objednávky", metadata["Number"].Caption);
            // GetCaption with a mode name reads that mode's alternate caption.
            Assert.Equal("Číslo", metadata["Number"].GetCaption("Short"));
            Assert.Equal("Stav", metadata["State"].GetCaption("Short"));
            Assert.True(metadata["Number"].IsRequired);
            Assert.False(metadata["State"].IsRequired);

            Assert.Equal(MemberEditMode.Editable, metadata["Number"].GetCurrentEditMode());
            Assert.Equal(MemberEditMode.ReadOnly, metadata["State"].GetCurrentEditMode());
            // Disabling the entity changes Number's current mode, but State keeps its member-level
            // ReadOnly.
            metadata.EditMode = MemberEditMode.Disabled;
            Assert.Equal(MemberEditMode.Disabled, metadata["Number"].GetCurrentEditMode());
            Assert.Equal(MemberEditMode.ReadOnly, metadata["State"].GetCurrentEditMode());
        }

        [Fact]
        public void Referenced_entity_members_are_found_by_path()
        {
            var metadata = EntityUIMetadata.CreateDefault(typeof(Order));
            // Adds Customer's members under the "Customer." prefix so path lookups can reach them.
            metadata.AddReferencedEntityMembers("Customer", EntityUIMetadata.CreateDefault(typeof(Customer)));

            var name = metadata.Member<Order>(o => o.Customer.Name);

            Assert.Same(metadata["Customer.Name"], name);
            Assert.Equal("Jméno", name.Caption);
            Assert.Equal(typeof(string), name.MemberType);
            Assert.Equal("Novák", name.GetValue(new Order { Customer = new Customer { Name = "Novák" } }));
            // The path has to end at a registered member; Customer itself is not one, so
            // ArgumentException is thrown.
            Assert.Throws<ArgumentException>(() => metadata.Member<Order>(o => o.Customer));
        }

        [Fact]
        public void Formatters_format_and_parse_values()
        {
            var metadata = EntityUIMetadata.CreateDefault(typeof(Order));

            // No group separator is used, and whitespace input parses to null for a nullable
            // decimal.
            Assert.Equal("1234,5", new DefaultFormatter().Format(null, 1234.5m, Czech));
            Assert.Equal(1234.5m, new DefaultFormatter().Parse(typeof(decimal?), null, "1234,5", Czech));
            Assert.Null(new DefaultFormatter().Parse(typeof(decimal?), null, " ", Czech));
            Assert.Equal("05.03.2024 14:30", new DateTimeFormatter(false).Format("dd.MM.yyyy HH:mm", new DateTime(2024, 3, 5, 14, 30, 0), Czech));

            Assert.Equal("Zaplacená", metadata["State"].FormatValue(OrderState.Paid));
            Assert.Equal("Zaplacené", new EnumFormatter(typeof(OrderState), "Plural").Format(null, OrderState.Paid, null));
            // 7 is not a defined OrderState, so its number is printed.
            Assert.Equal("7", new EnumFormatter(typeof(OrderState)).Format(null, (OrderState)7, null));
            // Parsing takes the caption "Nová", not the name New.
            Assert.Equal(OrderState.New, new EnumFormatter(typeof(OrderState)).Parse(typeof(OrderState), null, "Nová", null));
            Assert.Equal("Nová, Zaplacená", new ArrayFormatter(typeof(OrderState[])).Format(null, new[] { OrderState.New, OrderState.Paid }, null));
        }

        [Fact]
        public void Array_members_convert_to_and_from_text()
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(Order))["States"];
            TypeConverter converter = property.Converter;

            // The context supplies the property, which gives the converter its element type
            // OrderState. Without a context, "a;b" becomes a string array.
            Assert.Equal(new[] { OrderState.New, OrderState.Paid }, (OrderState[])converter.ConvertFrom(new PropertyContext(property), null, "New;Paid"));
            Assert.Equal("New;Paid", converter.ConvertTo(new[] { OrderState.New, OrderState.Paid }, typeof(string)));
            Assert.Equal(new[] { "a", "b" }, (string[])converter.ConvertFrom("a;b"));
        }

        [Fact]
        public void Enum_items_loader_lists_values_with_captions_and_parses_them()
        {
            var state = EntityUIMetadata.CreateDefault(typeof(Order))["State"];
            IListItemsLoader loader = state.ListItemsLoader;

            IList<ListItem> items = loader.LoadItems(state);

            // The nullable State gets a leading -1 "-" entry. FormatValue maps null to -1,
            // ParseValue maps "-1" back to null, and other values parse by enum name.
            Assert.Equal(new object[] { -1, OrderState.New, OrderState.Paid }, items.Select(i => i.Value));
            Assert.Equal(new[] { "-", "Nová", "Zaplacená" }, items.Select(i => i.Text));
            Assert.Equal(-1, loader.FormatValue(state, null));
            Assert.Null(loader.ParseValue(state, "-1"));
            Assert.Equal(OrderState.Paid, loader.ParseValue(state, "Paid"));
        }

        [Fact]
        public void Captions_given_in_attributes_survive_a_resource_mode_switch()
        {
            // A caption written in the attribute is used whatever resource mode is asked for.
            Assert.Equal("Hotově", EnumFormatter.FormatValue(null, Payment.Cash, "Recept"));
            Assert.Equal("Hotově", EnumFormatter.FormatValue(null, Payment.Cash));
            var name = EntityUIMetadata.CreateDefault(typeof(Customer))["Name"];
            Assert.Equal("Jméno", name.GetCaption("Recept"));
            Assert.Equal("Jméno", name.Caption);
        }

        [Fact]
        public void Bool_items_loader_offers_an_empty_entry_only_for_optional_members()
        {
            var paid = EntityUIMetadata.CreateDefault(typeof(Order))["Paid"];
            var loader = new BoolItemsLoader("Ano", "Ne");

            // The first list has no empty entry. After IsRequired is set false it gains a leading
            // -1, with 1 and 0 standing for true and false.
            Assert.Equal(new[] { "Ano", "Ne" }, loader.LoadItems(paid).Select(i => i.Text));
            paid.IsRequired = false;
            Assert.Equal(new object[] { -1, 1, 0 }, loader.LoadItems(paid).Select(i => i.Value));

            Assert.Equal(1, loader.FormatValue(paid, true));
            Assert.Equal(-1, loader.FormatValue(paid, null));
            Assert.Equal(false, loader.ParseValue(paid, "0"));
            Assert.Null(loader.ParseValue(paid, "-1"));
        }

        [Theory]
        [InlineData(2, 6, "cs-CZ", "####,00")]
        [InlineData(-1, 3, "en-US", "###.###")]
        public void Decimal_mask_follows_digits_and_culture(int decimalDigits, int precision, string culture, string mask)
        {
            var member = EntityUIMetadata.CreateDefault(typeof(Order))["Quantity"];

            Assert.Equal(mask, new DecimalMaskProvider(decimalDigits, precision).CreateMask(new CultureInfo(culture), member));
        }

        [Theory]
        [InlineData(null, 5, ValidationResultType.ValueIsNull, "Number")]
        [InlineData("123456", 5, ValidationResultType.LengthExceed, "Number")]
        [InlineData("A-1", 0, ValidationResultType.BelowMinValue, "Quantity")]
        [InlineData("A-1", 100, ValidationResultType.AboveMaxValue, "Quantity")]
        public void Metadata_validation_reports_the_broken_rule(string number, int quantity, int code, string member)
        {
            var metadata = EntityUIMetadata.CreateDefault(typeof(Order));
            var order = new Order { Number = number, Quantity = quantity };
            var validator = new MetadataEntityValidator();
            var result = new ValidationResult();

            validator.Validate(order, metadata, result);

            // Assert.Single fails if the validator reports more than one error.
            var error = Assert.Single(result);
            Assert.Equal(code, error.Code);
            Assert.Equal(member, error.MemberName);
            Assert.Contains(member, error.Message);
            // The two-argument Validate throws for an invalid order and returns normally for a
            // valid one.
            Assert.Throws<ValidationException>(() => validator.Validate(order, metadata));
            validator.Validate(new Order { Number = "A-1", Quantity = 5 }, metadata);
        }

        [Fact]
        public void Command_bound_by_controller_action_reaches_the_action_with_its_parameter()
        {
            var controller = new OrderController();
            var viewModel = new OrderViewModel();
            viewModel.Bind(controller);

            // A plain value, a Hashtable keyed by the parameter name, and an anonymous object
            // whose property differs only in case all end up as Remove's item argument.
            viewModel.RemoveCommand.Execute("A-1");
            viewModel.RemoveCommand.Execute(new Hashtable { { "item", "A-2" } });
            viewModel.RemoveCommand.Execute(new { Item = "A-3" });
            // The call on the proxy inside the lambda only names the action. The argument given to
            // Execute, not the null in the lambda, reaches Remove, as the expected list shows.
            var proxy = (IOrderController)ActionRecorder.CreateControllerProxy(controller);
            new ControllerActionCommand((IInputController)proxy, () => proxy.Remove(null)).Execute("A-4");

            Assert.Equal(new[] { "A-1", "A-2", "A-3", "A-4" }, controller.Removed);
            Assert.Throws<ControllerException>(() => viewModel.MissingCommand.Execute(null));
        }

        [Fact]
        public void Web_table_form_renders_the_entity_and_reads_posted_values_back()
        {
            // A minimal HttpContext is current while Build runs and is cleared afterwards, so
            // setting values and rendering run without one.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            var order = new Order { Number = "A-1", Quantity = 3, State = OrderState.Paid, Paid = true };
            var panel = new Panel();
            var builder = new EntityUIBuilder(EntityUIMetadata.CreateDefault(typeof(Order)), new DefaultUIBuilderFactory(), new EntityTableLayout());

            builder.Build(panel);
            HttpContext.Current = null;
            builder.SetEntityValue(order);
            string html = Render(panel);

            Assert.Contains("<table", html);
            Assert.Contains("Číslo objednávky:", html);
            Assert.Contains("value=\"A-1\"", html);
            Assert.Contains("checked=\"checked\"", html);
            // The selected option's value is the enum name Paid.
            Assert.Contains("selected=\"selected\" value=\"Paid\"", html);

            var metadata = builder.EntityMetadata;
            ((TextBox)builder.GetMemberValueUIBuilder(metadata["Number"]).Control).Text = "B-2";
            ((TextBox)builder.GetMemberValueUIBuilder(metadata["Quantity"]).Control).Text = "x";
            // Number gets the new text. Quantity cannot parse "x", so it keeps 3 and the failure
            // is recorded in ParseErrors under its name.
            builder.LoadEntityValue(order);

            Assert.Equal("B-2", order.Number);
            Assert.Equal(3, order.Quantity);
            Assert.True(builder.ParseErrors.ContainsKey("Quantity"));
        }

        /// <summary>Mono's SimpleWorkerRequest takes all after the first folder as path info.</summary>
        private class ActionRequest : SimpleWorkerRequest
        {
            public ActionRequest(string query, TextWriter output) : base("/", Path.GetTempPath(), "Ship/Go.action", query, output) { }
            /// <summary>
            /// Together these make the whole "/Ship/Go.action" the file path and leave the path
            /// info empty.
            /// </summary>
            public override string GetFilePath() { return "/Ship/Go.action"; }
            public override string GetPathInfo() { return ""; }
        }

        [Theory]
        [InlineData("", "sent", null)]
        [InlineData("to=/Next.aspx", "", "/Next.aspx")]
        public void Action_request_writes_content_or_redirects_without_a_view(string query, string body, string location)
        {
            // The factory is static and is set again by each run of this theory.
            PageControllerFactory.Factory = new ShipControllerFactory();
            var output = new StringWriter();
            var context = new HttpContext(new ActionRequest(query, output));

            // The handler gets the controller from the factory and runs Go with the query's "to"
            // value. Flush pushes the buffered response into the output writer.
            new ActionHandler().ProcessRequest(context);
            context.Response.Flush();

            Assert.Equal(location, context.Response.RedirectLocation);
            Assert.StartsWith(body, output.ToString());
        }

        [Fact]
        public void Web_custom_layout_attaches_to_marked_controls_and_table_layout_needs_positions()
        {
            var panel = new Panel();
            var box = new TextBox();
            // The custom layout finds controls by these attributes and binds to them rather than
            // adding new ones, so the panel still holds only this box afterwards.
            box.Attributes["displayType"] = "Value";
            box.Attributes["memberName"] = "Number";
            panel.Controls.Add(box);
            var builder = new EntityUIBuilder(typeof(Order), new DefaultUIBuilderFactory(), new EntityCustomLayout());

            builder.Build(panel);
            builder.SetEntityValue(new Order { Number = "A-1" });

            Assert.Equal("A-1", box.Text);
            Assert.Single(panel.Controls.Cast<Control>());
            // Customer's member has no Row or Column, so the table layout throws
            // MemberUIMetadataException.
            Assert.Throws<MemberUIMetadataException>(() =>
                new EntityUIBuilder(typeof(Customer), new DefaultUIBuilderFactory(), new EntityTableLayout()).Build(new Panel()));
        }

        [Fact]
        public void Woven_constructors_run_their_assert_aspects()
        {
            // A null value factory throws ArgumentNullException; a given one supplies Value.
            Assert.Throws<ArgumentNullException>(() => new DependencyProperty<string>(null));
            Assert.Equal("x", new DependencyProperty<string>(() => "x").Value);
        }

        private static string Render(Control control)
        {
            var writer = new StringWriter();
            // Renders the control tree through an HtmlTextWriter into a string.
            control.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }

        /// <summary>
        /// A minimal converter context whose only content is the property descriptor. Every other
        /// member returns null or true, or does nothing.
        /// </summary>
        private class PropertyContext : ITypeDescriptorContext
        {
            public PropertyContext(PropertyDescriptor propertyDescriptor)
            {
                PropertyDescriptor = propertyDescriptor;
            }

            public IContainer Container => null;

            public object Instance => null;

            public PropertyDescriptor PropertyDescriptor { get; }

            public bool OnComponentChanging() => true;

            public void OnComponentChanged()
            {
            }

            public object GetService(Type serviceType) => null;
        }
    }
}
