/*
 * A tree node for a computer group that supplies a rename menu and lazily builds a view of the
 * hosts of its child computer nodes. CreateView loads the view class named in the config, hands it
 * runtime settings and command-line arguments, then calls RefreshView to send it the hosts.
 * Preference loading and saving pass through to that view once it exists.
 */
#region Using directives

using System;
using System.IO;
using System.Runtime.Remoting;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;

using Microsoft.Win32;

using V2iConsoleControls;

#endregion

namespace V2iConsole
{
	/// <summary>
	/// This class exists so that we can have different types of nodes
    /// and use the type to determine which type of menu to display
	/// </summary>
    public class ComputerGroupNode : ConsoleNode
    {
        #region Constructors

        public ComputerGroupNode( String sText, ViewExtensionConfig config ) : base( sText, config )
        {
            // Both indexes use the group icon, so the icon stays the same when the node is
            // selected.
            ImageIndex = SelectedImageIndex = MainForm.IMAGE_INDEX_COMPUTER_GROUP;
        }

        #endregion

        #region Overrides

        public override MenuItem[] Menu
        {
            get
            {
                MenuItem[] menu = new MenuItem[1];
                menu[0] = new MenuItem( StringTable.GetString( Str.MENU_RENAME_GROUP ), new EventHandler( OnRename ), Shortcut.F2 );
                return menu;
            }
        }

         /// <summary>
         /// Opens the group dialog on the tree's root nodes with the current name filled in. The
         /// new name is applied only when the dialog returns OK, and the form is disposed either
         /// way.
         /// </summary>
         private void OnRename(Object source, EventArgs args)
         {
             AddComputerGroupForm form = new AddComputerGroupForm(TreeView.Nodes);
             form.GroupName = Text;
             if (DialogResult.OK == form.ShowDialog())
             {
                 Text = form.GroupName;
             }
             form.Dispose();
         }

        public override void CreateView()
        {
            // The view is built at most once, and never when there is no config.
            if (m_View == null && m_Config != null)
            {
                // CreateInstance with an assembly name and a type name returns an ObjectHandle,
                // and Unwrap yields the object that is then cast to ConsoleView.
                m_View = (ConsoleView) (Activator.CreateInstance (m_Config.ComputerGroupView.Assembly, m_Config.ComputerGroupView.Class).Unwrap());
                m_View.Configuration = m_Config.RuntimeConfiguration;
                m_View.CommandLineArgs = MainForm.commandLineArgs;
                RefreshView();
            }
        }

        public override void RefreshView()
        {
            if (m_View == null)
            {
                return;
            }

            ArrayList arr = new ArrayList();
            // Gathers one Host per child node; with three computer children the view gets a Host
            // array of length three.
            foreach (ComputerNode n in Nodes)
            {
                arr.Add (n.Host);
            }
            m_View.Hosts = (Host[]) arr.ToArray (typeof (Host));
        }

        public override void LoadPreferences(Stream stream)
        {
        	// Until CreateView has built a view, preference calls do nothing.
        	if (null != m_View)
            {
                m_View.LoadPreferences(stream);
            }
        }

        public override void SavePreferences( Stream stream )
        {
        	if (null != m_View)
            {
                m_View.SavePreferences(stream);
            }
        }

        #endregion
    }
}
