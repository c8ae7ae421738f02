/*
 * Holds a list of arbitrary objects with a tree node, a membership number and an expanded flag,
 * and gives the array cell collection of the first object when it is an LECMark.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalriNo;

using WW.Cad.Model;
using WW.Cad.IO;
using WW.Cad.Model.Entities;
using WW.Math;
using CalriNo.LocalizedStrings;

#endregion
namespace CalriNo.MarkerLib.NET
{
    public sealed class ObjectGroup
    {

        internal int groupMembership;
        internal List<Object> objList=new List<object>();
        internal TreeNode ownerNode;
        internal bool Expanded = true;
        private string name = String.Empty;
        internal string Name
        {
            get
            {
                return LocStr.GetLocStr(LocStr.NumStrings.Untitled);
            }
        }
        /// <summary>
        /// Only objList[0] is checked, so an empty list or a non-LECMark first object gives null
        /// even if later objects are LECMark.
        /// </summary>
        internal ArrayCellCollection GetFirstArrayCellCollection()
        {
            if ((objList.Count>0)&&(objList[0] is LECMark))
            {
                return (objList[0] as LECMark).arrayCellCollection;
            }
            else
            {
                return null;
            }
        }
    }
}
