using System;
using System.Windows.Forms;
using ww = WW;

using cadcontrol = CalriNo.MarkerLib.NET;
using lib = CalriNo.MarkerLib.NET;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// controlsutil. Utility methods for marking controls.
	/// </summary>
	internal static class controlsutil
	{
		#region update mark node

		/// <summary>
		/// Loop through all nodes in all levels and call  RecursiveSetNodeToStyleByTag( each node, tag, style, style)
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="nodeTag"></param>
		/// <param name="selected"></param>
		/// <param name="unselected"></param>
		internal static void SetNodeToStyleByTag(TreeView treeView, Object nodeTag, System.Drawing.FontStyle selected, System.Drawing.FontStyle unselected)
		{
			// Only the top-level nodes are walked here; the recursion reaches every descendant.
			TreeNodeCollection rootNodes = treeView.Nodes;

			foreach(TreeNode kid in rootNodes) //call our recursive method to find our node.
				RecursiveSetToStyleByTag(treeView, kid, nodeTag, selected, unselected);
		}

		/// <summary>
		/// Loop through all nodes in all levels and call  RecursiveSetNodeToStyleByTag( each node, tag, style, style)
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="nodeTagArray"></param>
		/// <param name="selectedStyle"></param>
		/// <param name="unselectedStyle"></param>
		/// <param name="selectedColor"></param>
		/// <param name="unselectedColor"></param>
		internal static void SetNodesToStyleByTag(TreeView treeView, System.Collections.Generic.List<Object> nodeTagArray
										,System.Drawing.FontStyle selectedStyle, System.Drawing.FontStyle unselectedStyle
										,System.Drawing.Color selectedColor, System.Drawing.Color unselectedColor)
		{
			TreeNodeCollection rootNodes = treeView.Nodes;

			foreach(TreeNode kid in rootNodes) //call our recursive method to find our node.
				RecursiveSetToStyleByTag(treeView, kid, nodeTagArray, selectedStyle, unselectedStyle, selectedColor, unselectedColor);
		}

		/// <summary>
		/// Sets the font style of every item, using the selected style for the item with the given tag.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="itemTag"></param>
		/// <param name="selectedStyle"></param>
		/// <param name="unselectedStyle"></param>
		/// <param name="selectedColor"></param>
		/// <param name="unselectedColor"></param>
		internal static void		    SetItemToStyleByTag(ListView listView, Object itemTag
			,System.Drawing.FontStyle selectedStyle, System.Drawing.FontStyle unselectedStyle
			,System.Drawing.Color selectedColor, System.Drawing.Color unselectedColor)
		{
			ListView.ListViewItemCollection items = listView.Items;
			
			foreach(ListViewItem item in items)
			{
				// The tag is matched by reference, so an equal but distinct object does not count
				// as selected.
				if (itemTag == item.Tag)
					UpdateItemFontStyle(listView, item, selectedStyle, selectedColor);
				else
					UpdateItemFontStyle(listView, item, unselectedStyle, unselectedColor); 		
			}
		}

		/// <summary>
		/// Sets the font style of every item, using the selected style for items whose tag is in the list.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="itemTagArray"></param>
		/// <param name="selectedStyle"></param>
		/// <param name="unselectedStyle"></param>
		/// <param name="selectedColor"></param>
		/// <param name="unselectedColor"></param>
		internal static void		    SetItemsToStyleByTag(ListView listView, System.Collections.Generic.List<Object> itemTagArray
			,System.Drawing.FontStyle selectedStyle, System.Drawing.FontStyle unselectedStyle
			,System.Drawing.Color selectedColor, System.Drawing.Color unselectedColor)
		{
			ListView.ListViewItemCollection items = listView.Items;

			foreach(ListViewItem item in items)
			{
				// List.Contains uses Equals, unlike the reference match in SetItemToStyleByTag. A
				// null list throws here, whereas the tree version treats null as nothing selected.
				if (itemTagArray.Contains(item.Tag))
					UpdateItemFontStyle(listView, item, selectedStyle, selectedColor);
				else
					UpdateItemFontStyle(listView, item, unselectedStyle, unselectedColor); 		
			}
		}


		/// <summary>
		/// Updates the TreeView nodes font and color given a node, font and, color 
		/// All controls are unselected as markSelect does not get its selected node from a control.
		/// If for some strange reason a control node needs to be selected, change SelectedNode to tvmarkselect.SelectedNode.
		/// </summary>
		/// <param name="treeNode"></param> 
		/// <param name="fontStyle"></param>
		/// <param name="fontColor"></param>
		internal static void UpdateNodeFontStyle(TreeView treeView, TreeNode treeNode, System.Drawing.FontStyle fontStyle, System.Drawing.Color fontColor)
		{
			// A null NodeFont means the node inherits its font. In that case the tree's font is
			// used as the base, so only the style changes. The colour argument is never applied.
			System.Drawing.Font oldFont = treeNode.NodeFont; 
			if (oldFont == null) 
			{ 
				oldFont = treeView.Font; 
				treeNode.NodeFont = new System.Drawing.Font(oldFont, fontStyle); 
				return; 
			} 
			treeNode.NodeFont = new System.Drawing.Font(oldFont, fontStyle); 
		}
		/// <summary>
		/// Updates the ListView Items font and color given a node, font and, color 
		/// All controls are unselected as markSelect does not get its selected node from a control.
		/// If for some strange reason a control node needs to be selected, change SelectedNode to tvmarkselect.SelectedNode.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="fontStyle"></param>
		/// <param name="fontColor"></param>
		internal static void UpdateItemFontStyle(ListView listView, ListViewItem listItem, System.Drawing.FontStyle fontStyle, System.Drawing.Color fontColor)
		{
			// A null item font falls back to the list view's font. The colour argument is not
			// used.
			System.Drawing.Font oldFont = listItem.Font; 
			if (oldFont == null) 
			{ 
				oldFont = listView.Font; 
				listItem.Font = new System.Drawing.Font(oldFont, fontStyle); 
				return; 
			} 
			listItem.Font = new System.Drawing.Font(oldFont, fontStyle); 

		}


		/// <summary>
		/// Looks through every node via recursion to find the treenode with the given tag. The tag is some mark object.
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="nodeTag"></param>
		/// <returns></returns>
		internal static TreeNode FindNodeByTag(TreeView treeView, Object nodeTag)
		{
			// This is a depth-first search in node order. The first node whose tag is the same
			// reference is returned; null is returned if none is found.
			TreeNodeCollection rootNodes = treeView.Nodes;
			
			TreeNode returnedNode = null;
				
			foreach(TreeNode kid in rootNodes) //call our recursive method to find our node.
			{
				// The search stops at the first match, so any later nodes with the same tag are
				// not found.
				returnedNode = RecursiveFindTag(treeView, kid, nodeTag);
				if (returnedNode != null)
                    return returnedNode;
			}
				
			return null;
		}


		/// <summary>
		/// Finds a list item in a ListView based  on the item's Tag field.
		/// </summary>
		/// <param name="listView">The control to search</param>
		/// <param name="itemTag">The item to find</param>
		/// <returns>The matching item or null.</returns>
		internal static ListViewItem FindItemByTag(ListView listView, Object itemTag)
		{
			// Tags are compared by reference. The first matching item is returned, or null if
			// there is none.
			foreach(ListViewItem item in listView.Items)
			{
				if (item.Tag == itemTag)
					return item;
			}
			return null;
		}
		/// <summary>
		/// Finds the tree node whose detected device has the given device ID.
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="deviceID"></param>
		internal static TreeNode FindNodeByDeviceID(TreeView treeView, string deviceID)
		{
			// A node matches only if its tag is a BaseDetectedDevice with an equal DeviceID
			// string. The first match in depth-first order is returned.
			TreeNodeCollection rootNodes = treeView.Nodes;
			
			TreeNode returnedNode = null;
				
			foreach(TreeNode kid in rootNodes) //call our recursive method to find our node.
			{
				returnedNode = RecursiveFindDeviceID(treeView, kid, deviceID);
				if (returnedNode != null)
                    return returnedNode;
			}
				
			return null;			
		}
		/// <summary>
		/// Finds the tree node for the given axis of the named motion device.
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="deviceName"></param>
		/// <param name="deviceAxis"></param>
		internal static TreeNode FindNodeByMotionDeviceAxis(TreeView treeView, string deviceName, MotorAxes deviceAxis)
		{
			// A node matches only if its tag is a move parameter for the given axis and its direct
			// parent node's tag is the named motion device.
			TreeNodeCollection rootNodes = treeView.Nodes;
			
			TreeNode returnedNode = null;
				
			foreach(TreeNode kid in rootNodes) //call our recursive method to find our node.
			{
				returnedNode = RecursiveFindMotionDeviceAxis(treeView, kid, deviceName, deviceAxis);
				if (returnedNode != null)
					return returnedNode;
			}
				
			return null;			
		}


		/// <summary>
		/// Returns the LECBase reference as an object
		/// </summary>
		/// <param name="lb"></param>
		/// <returns></returns>
		internal static Object LECBaseToObject(LECBase lb)
		{
			return lb;
		}
		/// <summary>
		/// Updates the image and text of a tree node.
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="node"></param>
		/// <param name="imageIndex"></param>
		/// <param name="nodeName"></param>
		internal static void UpdateNodeStateImage(TreeView treeView, TreeNode node, int imageIndex, string nodeName)
		{
			// BeginUpdate and EndUpdate are paired so that the tree repaints once for the three
			// changes.
			treeView.BeginUpdate();
			node.ImageIndex = imageIndex;
			// The selected image is set to the same index, so the icon does not change when the
			// node is selected.
			node.SelectedImageIndex = imageIndex;
			node.Text = nodeName;
			treeView.EndUpdate();
		}

		#endregion

		#region internal methods
		/// <summary>
		/// Finds a list item in the list view that has the specified text. This method assumes that every item has a unique tag, even if multiple items have the same text.
		/// If no item is found, it returns null.
		/// </summary>
		/// <param name="listView">The ListView to search</param>
		/// <param name="text">The text to lookup.</param>
		/// <returns>The matching item, or null if a matching item is not found.</returns>
		internal static ListViewItem FindListViewItemByText(ListView listView, string text)
		{
			// A null list view returns null rather than throwing. Text is compared
			// case-sensitively, and the first match is returned.
			if( listView == null)
				return null;

			foreach(ListViewItem item in listView.Items)
			{
				if (item.Text == text)
					return item;
			}
			return null;
		}


		#endregion

		#region private methods
		 static void RecursiveSetToStyleByTag(TreeView treeView, TreeNode treeNode, Object nodeTag, System.Drawing.FontStyle selected, System.Drawing.FontStyle unselected)
		 {
			
			if (treeNode.Tag == nodeTag)
				 UpdateNodeFontStyle(treeView, treeNode, selected,System.Drawing.Color.Black);
			else
				UpdateNodeFontStyle(treeView, treeNode, unselected,System.Drawing.Color.Black);
			 
			foreach (TreeNode child in treeNode.Nodes)  
				RecursiveSetToStyleByTag(treeView, child, nodeTag, selected, unselected); 
		}

		 static void RecursiveSetToStyleByTag(TreeView treeView, TreeNode treeNode, System.Collections.Generic.List<Object> nodeTagList
										 ,System.Drawing.FontStyle selectedStyle, System.Drawing.FontStyle unselectedStyle
								         ,System.Drawing.Color selectedColor, System.Drawing.Color unselectedColor)
		 {
			 // A null tag list leaves every node with the unselected style and colour.
			 if (nodeTagList != null && nodeTagList.Contains(treeNode.Tag))
				 UpdateNodeFontStyle(treeView, treeNode, selectedStyle, selectedColor);
			 else
				 UpdateNodeFontStyle(treeView, treeNode, unselectedStyle, unselectedColor);

			 foreach (TreeNode child in treeNode.Nodes)  
				 RecursiveSetToStyleByTag(treeView, child, nodeTagList, selectedStyle, unselectedStyle, selectedColor, unselectedColor); 
		 }

	    static TreeNode RecursiveFindTag(TreeView treeView, TreeNode treeNode, Object nodeTag) 

		{
			
			// Tags are compared by reference, the same as in FindNodeByTag.
			if (treeNode.Tag == nodeTag)
				return treeNode;
					
			TreeNode nodeTemp = null;

			foreach (TreeNode child in treeNode.Nodes)  
			{
				nodeTemp = RecursiveFindTag(treeView, child, nodeTag); 
				if (nodeTemp != null) 
					return nodeTemp; // returnThe Node
			}
				
			return null;
		}

		static TreeNode RecursiveFindDeviceID(TreeView treeView, TreeNode treeNode, string deviceID)
		{
			// The comparison is an ordinal string equality, so a null DeviceID matches a null
			// deviceID argument.
			if (treeNode.Tag is BaseDetectedDevice && (treeNode.Tag as BaseDetectedDevice).DeviceID == deviceID)
				return treeNode;
					
			TreeNode nodeTemp = null;

			foreach (TreeNode child in treeNode.Nodes)  
			{
				nodeTemp = RecursiveFindDeviceID(treeView, child, deviceID); 
				if (nodeTemp != null) 
					return nodeTemp; // returnThe Node
			}
				
			return null;
		}

		static TreeNode RecursiveFindMotionDeviceAxis(TreeView treeView, TreeNode treeNode, string deviceName, MotorAxes deviceAxis)
		{
			if (treeNode.Tag is MotionMoveParameters && (treeNode.Tag as MotionMoveParameters).targetAxis == deviceAxis)
			{
				TreeNode parentNode = treeNode.Parent;
				// Equals is case-sensitive, and it throws if the device's Name is null.
				if (parentNode != null && parentNode.Tag is BaseMotionDevice && (parentNode.Tag as BaseMotionDevice).Name.Equals(deviceName))
					return treeNode;
			}
					
			TreeNode nodeTemp = null;

			foreach (TreeNode child in treeNode.Nodes)  
			{
				nodeTemp = RecursiveFindMotionDeviceAxis(treeView, child, deviceName, deviceAxis); 
				if (nodeTemp != null) 
					return nodeTemp; // returnThe Node
			}
				
			return null;
		}	
		
		/// <summary>
		/// Updates the font style of a combo box
		/// </summary>
		/// <param name="comboBox">the combo box to update</param>
		/// <param name="style">the font style to apply.</param>
		internal static void UpdateFontStyle(ComboBox comboBox,System.Drawing.FontStyle style)
		{
			if(comboBox == null)
				return;
			
			System.Drawing.Font oldFont = comboBox.Font; 
			if (oldFont == null) 
			{ 
				// This falls back to the parent's font, which assumes the combo box has a parent.
				oldFont = comboBox.Parent.Font; 
				comboBox.Font = new System.Drawing.Font(oldFont, style); 
				return; 
			} 
			comboBox.Font = new System.Drawing.Font(oldFont, style); 
		}
		
		#endregion
	}
}
