/*
 * Looks up localized text in the resource set V2iConsole.Strings embedded in the running assembly,
 * keyed by the names of the Str enum members. It also offers string.Format wrappers that fill
 * placeholders in the fetched text.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Resources;

namespace V2iConsole
{
	#region StringTable class

	class StringTable
	{
		// get the string resources from the .exe that this class is in
		private static readonly ResourceManager resources =
			new ResourceManager
			(
			"V2iConsole.Strings",
			Assembly.GetExecutingAssembly()
			);

		// retrieves the string resource specified
		public static string GetString(Str ID)
		{
			// The key is the member name itself, so Str.ERR_CONFIG looks up ERR_CONFIG in the
			// current thread's UI culture, and a renamed member no longer matches its resource.
			return(resources.GetString(Enum.GetName(ID.GetType(),ID),
				Thread.CurrentThread.CurrentUICulture));
		}

		public static string Format(Str ID, object param)
		{
			// The fetched resource text is the format pattern, so its {0} placeholder receives
			// param.
			return string.Format(GetString(ID), param);
		}

		public static string Format(Str ID, object param1, object param2)
		{
			return string.Format(GetString(ID), param1, param2);
		}

		public static string Format(Str ID, object[] parameters)
		{
			return string.Format(GetString(ID), parameters);
		}

		// redundant member so I can access these methods from instantiated objects
		public string this[Str ID]
		{
			get { return GetString(ID); }
		}
	}
	#endregion

	// members for each string resource
	internal enum Str
	{
		/// <summary>
		/// Member order has no effect on lookup because only the names matter, and each member
		/// needs a same-named entry in the resource file.
		/// </summary>
		BTN_ABOUTFORM_OK,
		LABEL_ABOUTFORM_TITLE,
		LABEL_ADDCOMPUTERGROUPFORM_NAME,
		BTN_ADDCOMPUTERGROUPFORM_CANCEL,
		BTN_ADDCOMPUTERGROUPFORM_OK,
		LABEL_ADDCOMPUTERGROUPFORM_TITLE,
		TITLE_ADDCOMPUTERSFORM,
		LABEL_ADDCOMPUTERSFORM_GROUP,
		BTN_CONNECTFORM_OK,
		BTN_CONNECTFORM_CANCEL,
		LABEL_CONNECTFORM_COMPUTER,
		LABEL_CONNECTFORM_GROUP,
		BTN_CONNECTFORM_BROWSE,
		LABEL_CONNECTFORM_TITLE,
		MENU_MAINFORM_CONSOLE,
		MENU_MAINFORM_CONSOLEEXIT,
		MENU_MAINFORM_VIEW,
		MENU_MAINFORM_VIEWCOMPUTERTREE,
		MENU_MAINFORM_VIEWTASKPANE,
		MENU_MAINFORM_OPTIONS,
		MENU_MAINFORM_TOOLS,
		MENU_MAINFORM_HELP,
		MENU_MAINFORM_ABOUT,
		STATUSBAR_MAINFORM_MAIN,
		NAVBAR_MAINFORM_TASKS,
		LABEL_MAINFORM_TITLE,
		TITLE_CONSOLE,
		ERR_NO_VIEW,
		ERR_NO_GROUPS,
		ERR_SAVING_PREFS,
		ERR_CREATING_VIEW,
		ERR_CREATING_MENU,
		ERR_GROUP_NAME_INVALID,
		ERR_CONFIG,
		ERR_GROUP_NAME_EXISTS,
		MENU_ADD_COMPUTER,
		MENU_ADD_GROUP,
		MENU_RENAME_GROUP,
		MENU_REMOVE,
		MENU_HELP_ABOUT,
		DEFAULT_COMPUTER_GROUP,
		STATUS_NOT_CONNECTED,
		QUERY_REMOVE_GROUP,
		TITLE_REMOVE_GROUP,
		MSG_TITLE,
		BMP_SPLASHSCREEN
	};
}
