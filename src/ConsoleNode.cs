/*
 * Base tree node for the main form's hierarchy, holding an optional view and its configuration.
 * Subclasses override the virtual members to build, refresh and persist a view and to supply a
 * context menu; the defaults do nothing, expose m_View, or return an empty menu.
 */
#region Using directives

using System;
using System.IO;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Microsoft.Win32;

using V2iConsoleControls;

#endregion

namespace V2iConsole
{
	/// <summary>
	/// Base class for the hierarchical nodes of the MainForm.
	/// </summary>
    public class ConsoleNode : TreeNode
    {
        #region Member Variables

        /// <summary>
        /// Stays null until a subclass's CreateView sets it.
        /// </summary>
        protected ConsoleView       m_View = null;
        /// <summary>
        /// May be null; ComputerGroupNode then skips creating a view.
        /// </summary>
        protected ViewExtensionConfig m_Config = null;

        #endregion

        #region Constructors

        public ConsoleNode( String sText, ViewExtensionConfig config ) : base( sText )
        {
            m_Config = config;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Makes data-bound lists such as the group combo box show the node's Text.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        public virtual void CreateView() { }
        public virtual void RefreshView() { }

        public virtual ConsoleView View { get { return m_View; } }
        public virtual MenuItem[] Menu { get { return new MenuItem[]{}; } }
        public virtual void LoadPreferences(Stream stream) { }
        public virtual void SavePreferences( Stream stream ) { }

        #endregion
    }
}
