namespace Selvadex.Core.UI.Mvvm.Wpf
{
	using System;
	using System.Windows;
	using Selvadex.Core.UI.Mvvm.Wpf.Actions;
	using Selvadex.Core.UI.Mvvm.Wpf.Factories;
	
	/// <summary>
	/// Абстрактный базовый класс для контроллера окон.
	/// </summary>
	public abstract class WindowController : InputController, IWindowController
	{
		#region Constructors
		
		/// <summary>
		/// Ленивая инициализация контроллера WindowController.
		/// </summary>
		protected WindowController()
		{
		}
		
		/// <summary>
		/// Инициализация контроллера WindowController.
		/// </summary>
		/// <param name="context">Контекст контроллера WindowController.</param>
		protected WindowController(IWindowControllerContext context)
			: base(context)
		{
		}
		
		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Контекст окна.
		/// </summary>
		public new IWindowControllerContext Context
		{
			get
			{
				return (IWindowControllerContext)base.Context;
			}
		}
		
		#endregion
		
		#region Protected Methods

		/// <summary>
		/// Фабричный метод для создания слоев просмотра.
		/// </summary>
		/// <typeparam name="TView">Тип слоя просмотра.</typeparam>
		/// <returns>Экземпляр слоя просмотр.</returns>
		protected virtual TView CreateView<TView>(
			params object[] args)
			where TView : IWindowView
		{
			return WindowViewFactory.Factory.CreateView<TView>(this.Context, args);
		}
		
		protected virtual IWindowView CreateView(Type windowType, params object[] args)
		{
			return WindowViewFactory.Factory.CreateView(windowType, this.Context, args);
		}

		/// <summary>
		/// Поиск ранее созданного окна.
		/// </summary>
		/// <typeparam name="TView">Тип окна для поиска.</typeparam>
		/// <returns>Найденный экземпляр слоя просмотра.</returns>
		protected virtual TView FindView<TView>()
			where TView : IWindowView
		{
			return (TView)FindView(typeof(TView));
		}
		
		protected virtual IWindowView FindView(Type windowType)
		{
			IWindowView view = null;
			if (Application.Current != null)
			{
				foreach (var v in Application.Current.Windows)
				{
					if (windowType.IsInstanceOfType(v)) 
					{
						view = (IWindowView)v;
						break;
					}
				}
			}
			return view;
		}
		
		protected virtual TWindowView GetView<TWindowView>()
			where TWindowView : IWindowView
		{
			TWindowView view = this.FindView<TWindowView>();

			if (view == null)
			{
				view = this.CreateView<TWindowView>();
			}

			return view;
		}

		#endregion
		
		#region ActionResult Methods
		
		protected override ActionResult CreateDefaultActionResult()
		{
			return View();
		}
			
		/// <summary>
		/// Создаёт ViewResult для текущего представления.
		/// Не открывает представление при вызове со строной UI.
		/// </summary>
		/// <returns>ViewResult для текущего представления</returns>
		protected ViewResult View()
		{
			return new ViewResult((IWindowView)this.Context.CurrentView);
		}
		
		protected ViewResult Rebind()
		{
			return new ViewResult((IWindowView)this.Context.CurrentView, rebindData: true);
		}

		/// <summary>
		/// Создаёт ViewResult для указанного представления.
		/// Не открывает представление при вызове со строной UI.
		/// </summary>
		/// <param name="view">Для представления</param>
		/// <returns>ViewResult для указанного представления</returns>
		protected ViewResult View(IWindowView view)
		{
			return new ViewResult(view);
		}

		/// <summary>
		/// Создаёт ViewResult для текущего представления.
		/// Открывает представление при вызове со стороны UI.
		/// </summary>
		/// <returns>ViewResult для указанного представления</returns>
		protected ViewResult ForceView()
		{
			return new ViewResult((IWindowView)this.Context.CurrentView, false, true);
		}

		/// <summary>
		/// Создаёт ViewResult для указанного представления.
		/// Открывает представление при вызове со стороны UI.
		/// </summary>
		/// <param name="view">Для представления</param>
		/// <returns>ViewResult для указанного представления</returns>
		protected ViewResult ForceView(IWindowView view)
		{
			return new ViewResult(view, false, true);
		}

		/// <summary>
		/// Создаёт ViewResult для указанного представления.
		/// Открывает представление при вызове со стороны UI в режиме модального диалога.
		/// </summary>
		/// <param name="view">Для представления</param>
		/// <returns>ViewResult для указанного представления</returns>
		protected virtual ViewResult Dialog(IWindowView view)
		{
			return new ViewResult(view, asDialog: true);
		}

		/// <summary>
		/// Создаёт новое представление указанного типа и ViewResult для него.
		/// </summary>
		/// <typeparam name="TWindowType">Тип представления</typeparam>
		/// <returns>ViewResult для указанного представления</returns>
		protected ViewResult View<TWindowType>()
			where TWindowType : IWindowView
		{
			return new ViewResult(this.CreateView<TWindowType>());
		}

		/// <summary>
		/// Создаёт новое представление указанного типа и ViewResult для него 
		/// в режиме модального диалога.
		/// </summary>
		/// <typeparam name="TWindowType">Тип представления</typeparam>
		/// <returns>ViewResult для указанного представления</returns>
		protected virtual ViewResult Dialog<TWindowType>(params object[] args)
			where TWindowType : IWindowView
		{
			return new ViewResult(this.CreateView<TWindowType>(args), asDialog: true);
		}
		
		/// <summary>
		/// Создаёт ViewResult для указанного представления.
		/// Если представление не создано ранее, то оно будет создано автоматически вне зависимости от 
		/// вызова со стороны UI
		/// </summary>
		/// <param name="windowType">Тип представления</param>
		/// <returns>ViewResult для указанного представления</returns>
		protected ViewResult Show(Type windowType, params object[] args)
		{
			IWindowView window = this.FindView(windowType);
			if (window == null)
			{
				window = this.CreateView(windowType, args);
			}
			
			return new ViewResult(window);
		}
		
		/// <summary>
		/// Создаёт ViewResult для указанного представления.
		/// Если представление не создано ранее, то оно будет создано автоматически вне зависимости от 
		/// вызова со стороны UI
		/// </summary>
		/// <typeparam name="TWindowType">Тип представления</typeparam>
		/// <returns>ViewResult для указанного представления</returns>
		protected ViewResult Show<TWindowType>(params object[] args)
			where TWindowType : IWindowView
		{
			TWindowType window = this.FindView<TWindowType>();
			if (window == null)
			{
				window = this.CreateView<TWindowType>(args);
			}
			
			return new ViewResult(window);
		}
		
		/// <summary>
		/// Создаёт HideResult для текущего представления.
		/// </summary>
		/// <returns>HideResult для текущего представления</returns>
		protected HideResult Hide()
		{
			return new HideResult((IWindowView)this.Context.CurrentView);
		}

		/// <summary>
		/// Создаёт HideResult для указанного представления.
		/// </summary>
		/// <param name="view">Для представления</param>
		/// <returns>HideResult для указанного представления</returns>
		protected HideResult Hide(IWindowView view)
		{
			return new HideResult(view);
		}

		/// <summary>
		/// Создаёт CloseResult для текущего представления.
		/// </summary>
		/// <param name="dialogResult">Параметр dialogResult будет использован как результат работы 
		/// функции ShowDialog.</param>
		/// <returns>CloseResult для текущего представления.</returns>
		protected CloseResult Close(bool? dialogResult = null)
		{
			return new CloseResult((IWindowView)this.Context.CurrentView, dialogResult);
		}

		/// <summary>
		/// Создаёт CloseResult для указанного представления.
		/// </summary>
		/// <param name="view">Для представления.</param>
		/// <param name="dialogResult">Параметр dialogResult будет использован как результат работы 
		/// функции ShowDialog.</param>
		/// <returns>CloseResult для указанного представления.</returns>
		protected CloseResult Close(IWindowView view, bool? dialogResult = null)
		{
			return new CloseResult(view, dialogResult);
		}

		/// <summary>
		/// Создаёт ExitResult.
		/// </summary>
		/// <returns>ExitResult.</returns>
		protected ExitResult Exit()
		{
			return new ExitResult();
		}

		/// <summary>
		/// Создаёт FileResult.
		/// </summary>
		/// <param name="fileName">Путь к файлу или ссылка на файл в сети, который нужно вывести.</param>
		/// <returns>FileResult.</returns>
		protected FileResult File(string fileName, byte[] content = null)
		{
			return new FileResult(fileName, content);
		}

		protected FileResult File(string processName, string fileName, byte[] content = null)
		{
			return new FileResult(processName, fileName, content);
		}

		protected ProcessResult StartProcess(string processName)
		{
			return new ProcessResult(processName);
		}

		#endregion

	}

	/// <summary>
	/// Абстрактный базовый класс для контроллера окон.
	/// </summary>
	/// <typeparam name="TPageView">Тип слоя просмотра текущего окна.</typeparam>
	public abstract class WindowController<TPageView> : WindowController
		where TPageView : IWindowView
	{
		#region Constructors

		/// <summary>
		/// Ленивая инициализация контроллера WindowController.
		/// </summary>
		protected WindowController()
		{
		}

		/// <summary>
		/// Инициализация контроллера WindowController.
		/// </summary>
		/// <param name="context">Контекст контроллера WindowController.</param>
		protected WindowController(IWindowControllerContext context)
			: base(context)
		{
		}

		protected TPageView CurrentView
		{
			get
			{
				return (TPageView)this.Context.CurrentView;
			}
		}

		#endregion

		#region ActionResult Methods
		
		/// <summary>
		/// Создаёт ViewResult для текущего представления.
		/// Не открывает представление при вызове со строной UI.
		/// </summary>
		/// <returns>ViewResult для текущего представления</returns>
		protected new ViewResult<TPageView> View()
		{
			return new ViewResult<TPageView>((TPageView)this.Context.CurrentView);
		}

		protected new ViewResult<TPageView> Rebind()
		{
			return new ViewResult<TPageView>((TPageView)this.Context.CurrentView, rebindData: true);		
		}
		
		/// <summary>
		/// Создаёт новое представление указанного типа и ViewResult для него.
		/// </summary>
		/// <typeparam name="TWindowType">Тип представления</typeparam>
		/// <returns>ViewResult для указанного представления</returns>
		protected new ViewResult<TWindowType> View<TWindowType>()
			where TWindowType : IWindowView
		{
			return new ViewResult<TWindowType>(this.CreateView<TWindowType>());
		}

		/// <summary>
		/// Создаёт новое представление указанного типа и ViewResult для него 
		/// в режиме модального диалога.
		/// </summary>
		/// <typeparam name="TWindowType">Тип представления</typeparam>
		/// <returns>ViewResult для указанного представления</returns>
		protected new virtual ViewResult<TWindowType> Dialog<TWindowType>(params object[] args)
			where TWindowType : IWindowView
		{
			return new ViewResult<TWindowType>(this.CreateView<TWindowType>(args), asDialog: true);
		}
		
		protected virtual ViewResult<TWindowType> Dialog<TWindowType>(TWindowType view)
			where TWindowType : IWindowView
		{
			return new ViewResult<TWindowType>(view, asDialog: true);
		}
		
		/// <summary>
		/// Создаёт ViewResult для указанного представления.
		/// Если представление не создано ранее, то оно будет создано автоматически вне зависимости от 
		/// вызова со стороны UI
		/// </summary>
		/// <typeparam name="TWindowType">Тип представления</typeparam>
		/// <returns>ViewResult для указанного представления</returns>
		protected new ViewResult<TWindowType> Show<TWindowType>(params object[] args)
			where TWindowType : IWindowView
		{
			TWindowType view = this.FindView<TWindowType>();
			
			if (view == null)
			{
				view = this.CreateView<TWindowType>(args);
			}
			
			return new ViewResult<TWindowType>(view);
		}
		#endregion

	}
}
