using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LECDefinitions;
using CalriNo.MarkerLib.NET.Collection_Types;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Represents a PolySegment of WinLase16 json polytable 
    /// </summary>
    public sealed class LECPolySegment : LocalizedStrings.GlobalizedObject
    {
        internal GraphicsPath gPath;
        internal string iD = string.Empty;
        List<LECPolySegment> parentList;
        LECMark parentObject;
        WinLasePens penColor = WinLasePens.Mustard;

        // Make the list private so it can only be accessed thru methods
        ObservableList<LECSegment> segmentList = new ObservableList<LECSegment>();

        private HashSet<LECSegment> _selectedSegmentList = new HashSet<LECSegment>();
        LECReadonlyCollection<LECSegment> _readOnlySelectedSegments;
        internal enum NodeSelectionState
        {
            None,
            One,
            Partial,
            All
        }

        internal enum DeleteNodeMode
        {
            DeleteSelected,
            RemoveLeadIn,
            RemoveLeadOut
        }


        #region Constructor

        public LECPolySegment()
        {

        }

        /// <summary>
        /// Only this constructor hooks the list events. A path built with the parameterless
        /// constructor does not track inflection nodes on its own.
        /// </summary>
        internal LECPolySegment(List<LECPolySegment> parentList, LECMark parentObject)
        {
            this.parentList = parentList;
            this.parentObject = parentObject;
            SegmentList.ItemAdded += SegmentList_ItemAdded;
            SegmentList.ItemRemoved += SegmentList_ItemRemoved;
        }

        /// <summary>
        /// Every added segment is watched for ramp-type changes. Inflection nodes are tracked here
        /// so the inflection count stays right without rescanning the list.
        /// </summary>
        private void SegmentList_ItemAdded(object sender, CollectionItemEventArgs<LECSegment> e)
        {
            // Assures that whenever a segment is added to list, this poly list will be notified of power change nodes for further processing
            e.Item.PropertyChanged += Item_PropertyChanged;
            if (e.Item.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
            {
                PowerChangeSegments.Add(e.Item);
            }
        }

        /// <summary>
        /// The handler is detached on removal so a removed segment no longer updates this path's
        /// inflection set.
        /// </summary>
        private void SegmentList_ItemRemoved(object sender, CollectionItemEventArgs<LECSegment> e)
        {
            e.Item.PropertyChanged -= Item_PropertyChanged;
            if (e.Item.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
            {
                PowerChangeSegments.Remove(e.Item);
            }
        }

        /// <summary>
        /// Keeps PowerChangeSegments in step when a segment's ramp type changes after it was added.
        /// The set type makes repeated adds and removes of the same node harmless.
        /// </summary>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Watching for LECSegment's PowerRampType to become inflection so this polysegment can save a reference for further processing
            if (e.PropertyName == nameof(LECSegment.PowerRampType))
            {
                LECSegment seg = sender as LECSegment;
                if (seg.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
                {
                    PowerChangeSegments.Add(seg);
                }
                else
                {
                    PowerChangeSegments.Remove(seg);
                }
            }
        }

        #endregion

        public override string ToString()
        {
            return LocalizedStrings.LocStr.GetLocStr(3680) + " <" + PenColor.ToString() + ">";
        }

        internal void Dispose()
        {
            if (gPath != null)
            {
                gPath.Dispose();
                gPath = null;
            }
        }

        #region Properties

        [DisplayName("1744")]
        [Description("1744")]
        [Browsable(true)]
        [LocalizedStrings.GlobalizedCategory("3154")]
        [ReadOnly(false)]
        internal WinLasePens PenColor
        {
            get
            {
                return this.penColor;
            }

            set
            {
                this.penColor = value;
            }
        }

        [Browsable(false)]
        internal List<LECPolySegment> ParentList
        {
            get
            {
                return this.parentList;
            }
        }

        [Browsable(false)]
        internal LECMark ParentObject
        {
            get
            {
                return this.parentObject;
            }
        }

        /// <summary>
        /// Gets the list of LECSegment that represents this sequence 
        /// </summary>
        [Browsable(false)]
        internal ObservableList<LECSegment> SegmentList
        {
            get { return this.segmentList; }
        }

        /// <summary>
        /// This is a read-only view over the live selection set, created once and reused. It shows
        /// later changes to the selection.
        /// </summary>
        [Browsable(false)]
        internal LECReadonlyCollection<LECSegment> SelectedSegmentList
        {
            get
            {
                if (_readOnlySelectedSegments == null)
                {
                    _readOnlySelectedSegments = new LECReadonlyCollection<LECSegment>(_selectedSegmentList);
                }

                return _readOnlySelectedSegments;
            }
        }

        HashSet<LECSegment> powerChangeSegments = new HashSet<LECSegment>();
        [Browsable(false)]
        internal HashSet<LECSegment> PowerChangeSegments
        {
            get { return powerChangeSegments; }
        }

        /// <summary>
        /// Gets or sets the point of the beginning of this sequence
        /// </summary>
        [Browsable(false)]
        internal PointD PolySegmentBegin
        {
            // This needs at least one segment. The getter returns a copy, so changing the result
            // does not move the path.
            get
            {
                return new PointD(SegmentList[0].LineBegin);
            }

            set
            {
                SegmentList[0].LineBegin = value;
            }
        }

        /// <summary>
        /// Gets or sets the point of the end this sequence
        /// </summary>
        [Browsable(false)]
        internal PointD PolySegmentEnd
        {
            // Like the beginning, this reads the last segment and needs a non-empty list.
            get { return new PointD(this.SegmentList[this.SegmentList.Count - 1].LineEnd); }
            private set { SegmentList[SegmentList.Count - 1].LineEnd = value; }
        }

        /// <summary>
        /// Gets the selected state of this sequence
        /// </summary>
        [Browsable(false)]
        internal NodeSelectionState SelectionState
        {
            get
            {
                NodeSelectionState result = NodeSelectionState.None;

                // The counts are checked in this order, so a path with a single node that is
                // selected reports One, not All. For example, with 5 nodes: 0 selected gives None,
                // 1 gives One, 5 gives All and 3 gives Partial.
                if (SelectedNodeCount == 0)
                {
                    result = NodeSelectionState.None;
                }
                else if (SelectedNodeCount == 1)
                {
                    result = NodeSelectionState.One;
                }
                else if (SelectedNodeCount == NodeCount)
                {
                    result = NodeSelectionState.All;
                }
                else
                {
                    result = NodeSelectionState.Partial;
                }

                return result;
            }
        }

        [Browsable(false)]
        internal bool Selected
        {
            get { return SelectedNodeCount == NodeCount; }
            set
            {
                if (value)
                {
                    SelectAll();
                }
                else
                {
                    DeselectAll();
                }
            }
        }

        [Browsable(false)]
        internal int NodeCount
        {
            get { return SegmentList.Count; }
        }

        [Browsable(false)]
        internal int SelectedNodeCount
        {
            get { return SelectedSegmentList.Count; }
        }

        [Browsable(false)]
        internal LECSegment BreakApartNodeRef
        {
            // Returns the one selected node only when exactly one node is selected and it is a
            // LINETO or VECTORTO. Otherwise it returns null.
            get
            {
                LECSegment result = null;
                foreach (LECSegment node in SegmentList)
                {
                    if (node.Selected)
                    {
                        if (result != null)
                        {
                            // A second selected node ends the search at once, because breaking
                            // apart needs a single node.
                            return null;
                        }
                        else
                        {
                            result = node;
                        }

                    }
                }

                if (result != null && (result.OpCode == WinLaseOpcodes.LINETO || result.OpCode == WinLaseOpcodes.VECTORTO))
                {
                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// An empty path is not a point.
        /// </summary>
        [Browsable(false)]
        internal bool IsPoint
        {
            get
            {
                if (SegmentList.Count < 1)
                {
                    return false;
                }
                return SegmentList[0].OpCode == WinLaseOpcodes.POINT;
            }
        }

        [Browsable(false)]
        internal bool SelectedNodesAreSequential
        {
            get
            {
                // Fewer than two selected nodes never count as a run.
                if (SelectedNodeCount < 2)
                {
                    return false;
                }

                // Only the first unbroken run of selected nodes is counted. It matches the
                // selected total only when every selected node lies in that run.
                int sequentialSelectedCount = 0;
                bool foundFirst = false;

                foreach(LECSegment node in SegmentList)
                {
                    if(node.Selected)
                    {
                        if (!foundFirst)
                        {
                            foundFirst = true;
                        }
                        sequentialSelectedCount++;
                    }
                    else if(foundFirst)
                    {
                        break;
                    }      
                }

                // For example, selecting nodes 2, 3 and 4 gives true, while selecting 2, 3 and 5
                // counts 2 against 3 and gives false.
                return sequentialSelectedCount == SelectedNodeCount;
            }
        }

        [Browsable(false)]
        internal int PowerInflectionNodeCount
        {
            get { return PowerChangeSegments.Count; }
        }

        [Browsable(false)]
        internal bool AtLeastOneSelectedNodeIsDeletable
        {
            get
            {
                // Begin and End ramp nodes cannot be deleted. A selection holding only those makes
                // this false.
                foreach(LECSegment node in SelectedSegmentList)
                {
                    if (node.PowerRampType == LECSegment.SegmentPowerRampType.None ||
                        node.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// HasLeadIn and HasLeadOut only look at the first and last node types, and both need a
        /// non-empty list.
        /// </summary>
        [Browsable(false)]
        internal bool HasLeadIn
        {
            get
            {
                return SegmentList[0].LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In;
            }
        }

        [Browsable(false)]
        internal bool HasLeadOut
        {
            get
            {
                return SegmentList[SegmentList.Count - 1].LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out;
            }
        }

        #endregion

        #region Methods

        internal void AddPolySegment(LECPolySegment polySeg)
        {
            foreach (LECSegment node in polySeg.SegmentList)
            {
                node.ParentPolySegment = polySeg;
            }
            ParentList.Add(polySeg);
        }

        internal void InsertPolySegment(int index, LECPolySegment polySeg)
        {
            // We cannot insert a PolySeg before or after the AsyncMarker(0) by clients request... since we need this marker to mark our
            // execution time for the mark/jump.
            if (index < 1 || index > ParentList.Count - 1)
            {
                return;
            }

            // The inserted path's nodes are re-parented before it joins the list, so selection and
            // lookups resolve to it.
            foreach (LECSegment node in polySeg.SegmentList)
            {
                node.ParentPolySegment = polySeg;
            }
            ParentList.Insert(index, polySeg);
            // Size the adjacent segments
            if (index == 1)
            {
                ParentList[index].PolySegmentBegin = new PointD(0, 0);
                ParentList[index + 1].PolySegmentBegin = new PointD(ParentList[index].PolySegmentEnd);
            }
            else if (index < ParentList.Count - 1)
            {
                ParentList[index].PolySegmentBegin = new PointD(ParentList[index - 1].PolySegmentEnd);
                ParentList[index + 1].PolySegmentBegin = new PointD(ParentList[index].PolySegmentEnd);
            }
            else
            {
                ParentList[index].PolySegmentBegin = new PointD(ParentList[index - 1].PolySegmentEnd);
            }
        }

        /// <summary>
        /// Takes this path out of the parent list and joins its neighbours so the chain stays
        /// continuous.
        /// </summary>
        internal void Remove()
        {
            int index = ParentList.IndexOf(this);
            // When the first path after the marker is removed, the path that now follows the
            // marker starts at the origin.
            if (index == 1 && index < ParentList.Count - 1)
            {
                ParentList[index + 1].PolySegmentBegin = new PointD(0, 0);
            }
            else if (index < ParentList.Count - 1)
            {
                ParentList[index + 1].PolySegmentBegin = new PointD(ParentList[index - 1].PolySegmentEnd);
            }
            ParentList.Remove(this);
        }

        /// <summary>
        /// Selects or deselects the specified LECSegments
        /// </summary>
        /// <param name="segs"></param>
        /// <param name="select"></param>
        internal void SelectSegments(IEnumerable<LECSegment> segs, bool select)
        {
            foreach(LECSegment seg in segs)
            {
                SelectSegment(seg, select);
            }
        }

        /// <summary>
        /// Selection is recorded both here and in the mark's node set. The two must be changed
        /// together to stay consistent.
        /// </summary>
        internal void SelectSegment(LECSegment seg, bool selected)
        {
            if (selected)
            {
                _selectedSegmentList.Add(seg);
                ParentObject.SelectedNodes.Add(seg);
            }
            else
            {
                _selectedSegmentList.Remove(seg);
                ParentObject.SelectedNodes.Remove(seg);
            }
        }

        /// <summary>
        /// Select all nodes
        /// </summary>
        void SelectAll()
        {
            foreach (LECSegment node in SegmentList)
            {
                SelectSegment(node, true);
            }
        }

        /// <summary>
        /// Deselect all nodes
        /// </summary>
        internal void DeselectAll()
        {
            ParentObject.SelectedNodes.RemoveWhere(new Predicate<LECSegment>(s => s.ParentPolySegment == this));
            _selectedSegmentList.Clear();
        }

        /// <summary>
        /// Moves this path to a new position in the parent list by removing and reinserting it.
        /// </summary>
        internal void SetIndex(int newIndex)
        {
            // The AsyncMarker is always next to the end of the list
            if (newIndex < 1 || newIndex > this.ParentList.Count - 2)
            {
                return;
            }

            // Don't allow the insert(or a swap...) if there are less than 3 PolySegments in the list.
            // This will prevent an accidental swap of the Marker(0)
            if (this.ParentList.Count < 3)
            {
                return;
            }

            // Remove runs first, so newIndex is read against the shortened list.
            this.Remove();
            this.InsertPolySegment(newIndex, this);
        }

        /// <summary>
        /// The copy shares the parent list and mark with the source but is not inserted into the
        /// list.
        /// </summary>
        internal LECPolySegment Clone()
        {
            LECPolySegment newPoly = new LECPolySegment();
            newPoly.Copy(this);
            return newPoly;
        }

        /// <summary>
        /// Does nothing for null. This needs ParentObject from the source to be set, because
        /// selected clones are registered with it.
        /// </summary>
        void Copy(LECPolySegment polyseg)
        {
            if (polyseg == null)
            {
                return;
            }

            this.parentList = polyseg.parentList;
            this.parentObject = polyseg.parentObject;
            this.penColor = polyseg.penColor;
            LECSegment seg;
            // Each node is cloned and re-parented, so edits to the copy leave the source's nodes
            // alone.
            foreach (LECSegment node in polyseg.SegmentList)
            {
                seg = node.Clone();
                seg.ParentPolySegment = this;
                SegmentList.Add(seg);
            }

            // The selected set refers to the matching clones just added to SegmentList.
            foreach (LECSegment node in polyseg.SelectedSegmentList)
            {
                seg = SegmentList[polyseg.SegmentList.IndexOf(node)];

                // we're already iterating over the SegmentList to add to this list.  We have to add seperately.
                _selectedSegmentList.Add(seg);
                ParentObject.SelectedNodes.Add(seg);
            }
        }

        /// <summary>
        /// Determines each node's power ramp value
        /// </summary>
        internal void ParseNodesForPowerRampProperties()
        {
            // With fewer than two nodes there is no span to ramp over.
            if (SegmentList.Count < 2)
            {
                return; // invalid curve reference
            }
            else if (PowerInflectionNodeCount == 0 && !HasLeadIn && !HasLeadOut)
            {
                SegmentList[0].PowerRampType = LECSegment.SegmentPowerRampType.None;
                SegmentList[SegmentList.Count - 1].PowerRampType = LECSegment.SegmentPowerRampType.None;
                return; // single line or poly-curve
            }


            // set beginning
            GetFirstSegment(s => s.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                                                                s.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In)
                                                                .PowerRampType = LECSegment.SegmentPowerRampType.Begin;
            // set ending node
            GetLastSegment(s => s.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                                                          s.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
                                                          .PowerRampType = LECSegment.SegmentPowerRampType.End;
        }

        /// <summary>
        /// Returns the first segment that matches, or the first segment of all when the predicate
        /// is null. Returns null when nothing matches.
        /// </summary>
        internal LECSegment GetFirstSegment(Predicate<LECSegment> predicate)
        {
            LECSegment seg = null;
            for (int i = 0; i < SegmentList.Count; i++)
            {
                seg = SegmentList[i];
                if (predicate == null || predicate(seg))
                {
                    return seg;
                }
            }
            return null;
        }

        /// <summary>
        /// This is the reverse of GetFirstSegment and has the same null rules.
        /// </summary>
        internal LECSegment GetLastSegment(Predicate<LECSegment> predicate)
        {
            LECSegment seg = null;
            for (int i = SegmentList.Count - 1; i >= 0; i--)
            {
                seg = SegmentList[i];
                if (predicate == null || predicate(seg))
                {
                    return seg;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the segment and the point that lie a given path length back from the end of the
        /// path. Both outputs are null when the distance is not reached.
        /// </summary>
        internal void GetPointAtDistanceFromEnd(double distance, out LECSegment segment, out PointD point, bool includeLeadOut)
        {
            double dist = 0.0;

            int i = SegmentList.Count - 1;
            // Without the lead-out, the walk starts at the last node before the lead-out, which is
            // the last Default or Begin_Lead_Out node. Last throws if no node matches.
            if (!includeLeadOut)
            {
                LECSegment leadBegin = SegmentList.Last(se => se.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                                                              se.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out);
                i = SegmentList.IndexOf(leadBegin);
            }

            while (i >= 0)
            {
                LECSegment seg = SegmentList[i];
                // This mirrors the walk from the beginning, measuring back from LineEnd toward
                // LineBegin. For example, last lengths 4 and 3 with distance 5 land on the
                // second-to-last segment, 1 unit back from its LineEnd.
                if (dist + seg.Length > distance)
                {
                    double d = distance - dist;
                    PointD p1 = seg.LineBegin - seg.LineEnd;
                    // The unit direction is scaled by the leftover distance, so d must lie within
                    // the segment's length for the point to stay on it.
                    p1 = lecmath.vNormalizeVector(ref p1) * d;
                    point = seg.LineEnd + p1;
                    segment = seg;
                    return;
                }
                else
                {
                    dist += seg.Length;
                }
                i--;
            }

            segment = null;
            point = null;
        }

        /// <summary>
        /// Finds the segment and the point that lie a given path length from the start of the path.
        /// </summary>
        internal void GetPointAtDistanceFromBeginning(double distance, out LECSegment segment, out PointD point, bool includeLeadIn)
        {
            double dist = 0.0;

            // Index 0 is the origin NOP and is never walked. Without a lead-in, the walk begins
            // just after the last lead-in node, which is the first Default or End_Lead_In node.
            int i = 1;
            if (!includeLeadIn)
            {
                // First throws if no node is Default or End_Lead_In.
                LECSegment leadEnd = SegmentList.First(se => se.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                                                             se.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In);
                i = SegmentList.IndexOf(leadEnd) + 1;
            }


            while (i < SegmentList.Count)
            {
                LECSegment seg = SegmentList[i];
                // A segment is chosen when the remaining distance ends inside it. For example,
                // lengths 3 and 4 with distance 5 land on the second segment, 2 units from its
                // LineBegin.
                if (dist + seg.Length > distance)
                {
                    double d = distance - dist;
                    PointD p1 = seg.LineEnd - seg.LineBegin;
                    p1 = lecmath.vNormalizeVector(ref p1) * d;
                    point = seg.LineBegin + p1;
                    segment = seg;
                    return;
                }
                else
                {
                    dist += seg.Length;
                }
                i++;
            }

            // A distance at or beyond the walked length leaves both outputs null, and callers must
            // check for that.
            segment = null;
            point = null;
        }

        /// <summary>
        /// Refreshes the property grid's names and visibility of every segment of this polyline
        /// (LECSegment.ManageBrowsableProps), once its segments or their ramps have changed.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            foreach (LECSegment seg in SegmentList)
                seg.ManageBrowsableProps();
        }

        internal void AddSegment(LECSegment seg)
        {
            // Add the Node to this list.
            seg.ParentPolySegment = this;
            SegmentList.Add(seg);
        }

        /// <summary>
        /// Appends the specified polySeg with this polySeg. The polySeg must share a common end/point
        /// </summary>
        /// <param name="polySeg"></param>
        internal void Join(LECPolySegment polySeg, PointD midPoint)
        {
            // Modify our LastNode to include the JoinTheseSequences.FirstNode.LineEnd
            LECSegment node1 = SegmentList[SegmentList.Count - 1];
            node1.LineEnd = midPoint;

            switch (node1.OpCode)
            {
                case WinLaseOpcodes.MOVETO:
                    node1.OpCode = WinLaseOpcodes.LINETO;
                    break;
                case WinLaseOpcodes.VECTORPOINTTO:
                    node1.OpCode = WinLaseOpcodes.VECTORTO;
                    break;
            }

            // Discard the NOP from the appended sequence.
            if (polySeg.SegmentList[0].OpCode == WinLaseOpcodes.NOP)
            {
                polySeg.SegmentList.Remove(polySeg.SegmentList[0]);
            }

            // Modify our current first node to include the appended sequences second node. (Make sure its not MOVETO)
            LECSegment node2 = polySeg.SegmentList[0];
            node2.LineBegin = new PointD(midPoint);

            switch (node2.OpCode)
            {
                case WinLaseOpcodes.MOVETO:
                    node2.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                    break;
                case WinLaseOpcodes.LINETO:
                    node2.OpCode = WinLaseOpcodes.VECTORTO;
                    break;
            }
            // Copy over the appended SegmentList into our SegmentList.
            foreach (LECSegment seg in polySeg.SegmentList)
            {
                this.AddSegment(seg);
            }
        }

        /// <summary>
        /// Inserts a new LECSegment after <paramref name="currentSegment"/>
        /// </summary>
        /// <param name="currentSegment"></param>
        /// <returns>The new LECSegment</returns>
        internal LECSegment InsertAfterIntersectionHint(LECSegment currentSegment)
        {
            // Is there an intersection hint association present?
            if (currentSegment.IntersectionHintOnEndPoint)
            {
                return null;
            }

            // insert a new node 
            LECSegment newSegment = currentSegment.Clone();
            newSegment.ParentPolySegment = this;

            // Resize to fit into the new node
            currentSegment.LineEnd = new PointD(currentSegment.IntersectionHint);
            newSegment.LineBegin = new PointD(currentSegment.LineEnd);

            // The opcodes are adjusted so that the first half keeps its start form and the second
            // half continues from the cut. Any other opcode leaves the clone's copied opcode.
            switch (currentSegment.OpCode)
            {
                case WinLaseOpcodes.LINETO:
                    // Drawing line to begin the new shape intersection
                    newSegment.OpCode = WinLaseOpcodes.VECTORTO;
                    break;
                case WinLaseOpcodes.VECTORTO:
                    // beginning from a hint, VectorTo is unchanged
                    newSegment.OpCode = WinLaseOpcodes.VECTORTO;
                    break;
                case WinLaseOpcodes.VECTORPOINTTO:
                    // end on hint, the next vector needs to be a line to start the shape/point
                    currentSegment.OpCode = WinLaseOpcodes.VECTORTO;
                    newSegment.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                    break;
                case WinLaseOpcodes.MOVETO:
                    currentSegment.OpCode = WinLaseOpcodes.LINETO;
                    newSegment.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                    break;
            }

            // The first half stays selected after the split.
            SelectSegment(currentSegment, true);
            // Insert the node
            // The pos of the new node is used to update the PolyLine. (Determines if a PolyLine is being Inserted or is being Appended).
            SegmentList.Insert(SegmentList.IndexOf(currentSegment) + 1, newSegment);
            return newSegment;
        }

        /// <summary>
        /// Inserts a new LECSegment after <paramref name="slideHintSegment"/> with the <para name="slideHintSegment">.SlideHint</para>
        /// </summary>
        /// <param name="slideHintSegment"></param>
        /// <returns>The new LECSegment</returns>
        internal LECSegment InsertAfterSlideHint(ref LECSegment slideHintSegment)
        {
            LECSegment s;
            // A hint sitting on the segment's start moves to the previous node when that node is
            // an inflection, and the split then happens there. The hint is moved before splitting
            // so a zero-length piece is not created.
            if (slideHintSegment.SlideHint.Equals(slideHintSegment.LineBegin))
            {
                s = GetSegment(slideHintSegment.PolySegmentIndex - 1);
                if (s != null && s.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
                {
                    s.SlideHint = slideHintSegment.SlideHint;
                    slideHintSegment.SlideHint = null;
                    SelectSegment(slideHintSegment, false);
                    slideHintSegment = s;
                    SelectSegment(slideHintSegment, true);
                }
            }
            else if (slideHintSegment.PowerRampType == LECSegment.SegmentPowerRampType.None && 
                      slideHintSegment.SlideHint.Equals(slideHintSegment.LineEnd))
            {
                s = GetSegment(slideHintSegment.PolySegmentIndex + 1);
                if (s != null)
                {
                    // add the hint to the next node
                    s.SlideHint = slideHintSegment.SlideHint;
                    // remove the hint from this node
                    slideHintSegment.SlideHint = null;
                    // un-select this node, and select the following
                    SelectSegment(slideHintSegment, false);
                    slideHintSegment = s;
                    SelectSegment(slideHintSegment, true);
                }
            }

            // insert a new node 
            LECSegment newSegment = slideHintSegment.Clone();
            newSegment.ParentPolySegment = this;

            // Resize to fit into the new node
            slideHintSegment.LineEnd = new PointD(slideHintSegment.SlideHint);
            newSegment.LineBegin = new PointD(slideHintSegment.LineEnd);

            switch (slideHintSegment.OpCode)
            {
                case WinLaseOpcodes.LINETO:
                    // Drawing line to begin the new shape slideHint
                    newSegment.OpCode = WinLaseOpcodes.VECTORTO;
                    break;
                case WinLaseOpcodes.VECTORTO:
                    // beginning from a slideHint, VectorTo is unchanged
                    newSegment.OpCode = WinLaseOpcodes.VECTORTO;
                    break;
                case WinLaseOpcodes.VECTORPOINTTO:
                    // end on slideHint, the next vector needs to be a line to start the shape/point
                    slideHintSegment.OpCode = WinLaseOpcodes.VECTORTO;
                    newSegment.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                    break;
                case WinLaseOpcodes.MOVETO:
                    slideHintSegment.OpCode = WinLaseOpcodes.LINETO;
                    newSegment.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                    break;
            }

            // Insert the node
            // The pos of the new node is used to update the PolyLine. (Determines if a PolyLine is being Inserted or is being Appended).
            SegmentList.Insert(SegmentList.IndexOf(slideHintSegment) + 1, newSegment);
            return newSegment;
        }

        /// <summary>
        /// Adds Lead In nodes from the start of the first segment to the target <paramref name="currentSegment"/> 
        /// </summary>
        /// <param name="currentSegment">Segment where the Lead In will end at</param>
        /// <returns>The first node of the list</returns>
        internal LECSegment AddLeadInAtSegment(LECSegment currentSegment)
        {
            // Earlier selection is cleared because the path's nodes are rebuilt.
            DeselectAll();

            List<LECSegment> leadInSegments = new List<LECSegment>();
            int selectedIndex = SegmentList.IndexOf(currentSegment);
            // Lead-in nodes are copies of the path from the chosen node to the end, marked locked
            // so they cannot be edited as ordinary nodes.
            for (int i = selectedIndex; i < SegmentList.Count; i++)
            {
                // Start from selected index
                LECSegment seg = SegmentList[i];
                if (seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Default ||
                    seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
                {
                    // append these nodes in a temp list
                    // NOTE: should only apply to non-shape nodes to exclude hint nodes etc.
                    if (seg == currentSegment)
                    {
                        // The current node is the target for Lead In end, this node needs to split into two midpoints
                        // with the lead in node drawing to the midpoint, and the control node drawing to end node.
                        if (seg.IntersectionHint != null)
                        {
                            // The lead-in begins with a NOP to the hint, flagged Inflection,
                            // followed by a line from the hint onward.
                            LECSegment node = new LECSegment(this,
                                WinLaseOpcodes.NOP,
                                 new PointD(0, 0), seg.IntersectionHint)
                            {
                                LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_In,
                                Locked = true,
                                PowerRampType = LECSegment.SegmentPowerRampType.Inflection, // set to Inflection as a signal that the vector bewteen is an eyemark
                            };

                            leadInSegments.Add(node);
                                
                            PointD beginPoint = seg.LineEnd;
                            // When the prior node is an inflection, then set the begin point of this node to pos after the inflection
                            if (seg.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
                            {
                                LECSegment nextNode = GetNextVectorNode(seg);
                                // should always happen... Null typically represents the last inflection, or not being contained within a curve
                                if (nextNode != null)
                                {
                                    beginPoint = nextNode.LineEnd;
                                }
                            }
                            
                            node = new LECSegment(this, WinLaseOpcodes.LINETO,
                                seg.IntersectionHint,
                                beginPoint)
                            {
                                LeadInOutType = LECSegment.SequenceLeadInOutType.Continue_Lead,
                                Locked = true,
                                PowerRampType = LECSegment.SegmentPowerRampType.None

                            };

                            leadInSegments.Add(node);
                        }
                        else
                        {
                            // The intersect hint exists at seg.LineBegin.
                            LECSegment origination = SegmentList[i + 1];
                            LECSegment node = new LECSegment(this, WinLaseOpcodes.NOP,
                                new PointD(0, 0), origination.LineBegin)
                            {
                                LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_In,
                                Locked = true,
                                PowerRampType = LECSegment.SegmentPowerRampType.Inflection, // set to Inflection as a signal that the vector bewteen is an eyemark
                            };
                            leadInSegments.Add(node);

                            LECSegment nextNode = origination;
                            if (origination.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
                            {
                                nextNode = origination.ParentPolySegment
                                    .GetNextVectorNode(origination);
                                // should always happen... Null typically represents the last inflection, or not being contained within a curve
                                if (nextNode == null)
                                    nextNode = origination;
                            }

                            node = nextNode.Clone();
                            node.OpCode = WinLaseOpcodes.LINETO;
                            node.LeadInOutType = LECSegment.SequenceLeadInOutType.Continue_Lead;
                            node.Locked = true;
                            node.PowerRampType = LECSegment.SegmentPowerRampType.None;
                            node.LineBegin = origination.LineBegin;
                            leadInSegments.Add(node);
                            i++;

                        }

                    }
                    else if (seg.PowerRampType != LECSegment.SegmentPowerRampType.Inflection)
                    {
                        LECSegment node = seg.Clone();
                        node.OpCode = WinLaseOpcodes.VECTORTO;
                        node.LeadInOutType = LECSegment.SequenceLeadInOutType.Continue_Lead;
                        node.Locked = true;
                        node.PowerRampType = LECSegment.SegmentPowerRampType.None;
                        LECSegment previousNode = leadInSegments.LastOrDefault();
                        if(previousNode != null)
                        {
                            node.LineBegin = previousNode.LineEnd;
                        }
                        leadInSegments.Add(node);
                    }
                }
            }


            // On exit of the stack, we have the added nodes.  Set the end of the list to match the Polysegment end and color to iLase
            leadInSegments[leadInSegments.Count - 1].PowerRampType = LECSegment.SegmentPowerRampType.Begin;
            leadInSegments[leadInSegments.Count - 1].LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_In;


            // We don't need the NOP anymore
            SegmentList.Remove(SegmentList[0]);

            // and set iLase == On
            SegmentList[0].OpCode = WinLaseOpcodes.VECTORTO;

            // And insert the lead in into our SegmentList.
            SegmentList.InsertRange(0, leadInSegments);

            return SegmentList[0];
        }

        /// <summary>
        /// Adds Lead Out nodes from this <paramref name="currentSegment"/> to the end 
        /// </summary>
        /// <param name="currentSegment">Segment where the Lead Out will begin at</param>
        /// <returns>The last Lead Out node</returns>
        internal LECSegment AddLeadOutAtSegment(LECSegment currentSegment)
        {
            // Selection is cleared before the path is rebuilt.
            DeselectAll();

            List<LECSegment> leadOutSegments = new List<LECSegment>();
            LECSegment seg = null;
            LECSegment node = null;
            // The walk starts after the origin NOP and stops at the chosen node, which gets the
            // closing lead-out node.
            for (int i = 1; i < SegmentList.Count; i++)
            {
                seg = SegmentList[i];

                if (seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Default)
                {
                    // append these nodes in a temp list
                    if (seg == currentSegment)
                    {
                        // Each copy starts at the end of the previous vector node, so the lead-out
                        // follows the drawn geometry.
                        LECSegment previousLineEndNode = GetPreviousVectorNode(seg);
                        PointD beginPoint = previousLineEndNode != null ? previousLineEndNode.LineEnd : seg.LineBegin;
                        // seg is the target node for lead out, begin with that line
                        if (seg.IntersectionHint != null)
                        {

                            node = new LECSegment(this,
                                WinLaseOpcodes.VECTORPOINTTO,
                                beginPoint,
                                seg.IntersectionHint)
                            {
                                LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_Out,
                                Locked = true,
                                PowerRampType = LECSegment.SegmentPowerRampType.Inflection // set to Inflection as a signal that the vector bewteen is an eyemark
                            };
                            leadOutSegments.Add(node);
                            break;

                        }
                        else
                        {
                            node = seg.Clone();
                            node.LineBegin = beginPoint;
                            node.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                            node.LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_Out;
                            node.Locked = true;
                            node.PowerRampType = LECSegment.SegmentPowerRampType.Inflection;
                            leadOutSegments.Add(node);
                            break;
                        }

                    }
                    else if (seg.PowerRampType != LECSegment.SegmentPowerRampType.Inflection)
                    {
                        LECSegment previousLineEndNode = GetPreviousVectorNode(seg);
                        PointD beginPoint = previousLineEndNode != null ? previousLineEndNode.LineEnd : seg.LineBegin;

                        node = seg.Clone();
                        node.LineBegin = beginPoint;
                        node.OpCode = WinLaseOpcodes.VECTORTO;
                        node.LeadInOutType = LECSegment.SequenceLeadInOutType.Continue_Lead;
                        node.Locked = true;
                        node.PowerRampType = LECSegment.SegmentPowerRampType.None;
                        leadOutSegments.Add(node);

                    }
                }

            }

            // Set the last node.
            SegmentList[SegmentList.Count - 1].LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_Out;
            SegmentList[SegmentList.Count - 1].OpCode = WinLaseOpcodes.VECTORTO;
            SegmentList[SegmentList.Count - 1].PowerRampType = LECSegment.SegmentPowerRampType.End;
            SegmentList[SegmentList.Count - 1].Locked = true;

            // Add the Leads to our SegmentList.
            SegmentList.InsertRange(SegmentList.Count, leadOutSegments);

            return SegmentList[SegmentList.Count - 1];
        }

        /// <summary>
        /// Breaks a sequence into 3 sequences. A New sequence is created from the selectedSegment and the selectedSegment.Next... to the last
        /// and the remainder of this sequence that is broken apart is also created from the selectedSegment
        /// </summary>
        /// <param name="currentBeginSegment"></param>
        /// <param name="currentEndSegment"></param>
        /// <param name="polySegmentList"></param>
        internal void BreakApart(LECSegment currentBeginSegment, LECSegment currentEndSegment, ref List<LECPolySegment> polySegmentList)
        {
            // Create 3 PolySegments: 
            // 1) from 0 -> selectedNode; 
            // 2) from selectedNode -> LastNode;
            // 3) from selectedNode.LineEnd -> LastNode.LineEnd

            LECPolySegment polyFirst = new LECPolySegment(this.ParentList, this.ParentObject);
            LECPolySegment polySecond = new LECPolySegment(this.ParentList, this.ParentObject);
            LECPolySegment polyThird = new LECPolySegment(this.ParentList, this.ParentObject);
            int begin = SegmentList.IndexOf(currentBeginSegment);
            // Without an end segment, end equals begin and the second path is left empty.
            int end = begin;
            if (currentEndSegment != null)
            {
                end = SegmentList.IndexOf(currentEndSegment);
            }
            for (int i = 0; i < SegmentList.Count; i++)
            {
                if (i <= begin)
                {
                    polyFirst.AddSegment(SegmentList[i]); // Create the first PolySegment
                }
                else if (i <= end)
                {
                    polySecond.AddSegment(SegmentList[i]); // Create the second PolySegment
                }
                else
                {
                    polyThird.AddSegment(SegmentList[i]); // Create the third PolySegment
                }
            }

            // normalize the three polysegments for points/eyemarks		
            NormalizeSegmentList(polyFirst, polyFirst.SegmentList);
            NormalizeSegmentList(polySecond, polySecond.SegmentList);
            NormalizeSegmentList(polyThird, polyThird.SegmentList);

            // Done with this one so clear	
            DeselectAll();

            // This path keeps only the first piece. The nodes are moved rather than cloned.
            SegmentList.Clear(); // Clear out references.
            // Re-add the first segments to this polygon
            foreach (LECSegment node in polyFirst.SegmentList)
            {
                AddSegment(node);
            }

            // normally 'polySecond' reassigns back to self since its the last of the pieces broken apart
            if (polySecond.SegmentList.Count > 0)
            {
                polySegmentList.Add(polySecond);
                polySecond.SelectAll();
            }

            // Add the third PolySegment to this polygon which has now been chopped to smithereens
            polySegmentList.Add(polyThird);

            // IF the list count is 0, then select the last item for editing purposes after sequence is broken apart
            if (polySecond.SegmentList.Count == 0)
            {
                polyThird.SegmentList[0].ParentPolySegment.SelectSegment(polyThird.SegmentList[0], true);
            }
        }

        /// <summary>
        /// Deletes all selected nodes
        /// </summary>
        /// <param name="deleteMode"></param>
        /// <param name="firstPass"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        /// <returns></returns>
        internal bool DeleteSelected(DeleteNodeMode deleteMode, ref bool firstPass, ref double left, ref double top, ref double right, ref double bottom)
        {
            // Create a new SegmentList (so we don't modify this current instance yet as we may decide not to delete anything.)
            List<LECSegment> newSegmentList = new List<LECSegment>();

            //Watch for selected nodes n stuff.
            int origCnt = SelectedSegmentList.Count;
            LECSegment node, prev, next, nextnext; // segments
            bool remove = false; // is the current iteration targeted for removal

            int i;
            for (i = 0; i < SegmentList.Count; i++)
            {
                // Take care of Power Transition Nodes
                node = SegmentList[i];

                if (deleteMode == DeleteNodeMode.DeleteSelected)
                {
                    // Ramp Begin and End nodes are deselected so they survive a delete.
                    if (node.PowerRampType == LECSegment.SegmentPowerRampType.Begin ||
                        node.PowerRampType == LECSegment.SegmentPowerRampType.End)
                    {
                        SelectSegment(node, false);
                    }
                }

                switch (deleteMode)
                {
                    case DeleteNodeMode.DeleteSelected:
                        remove = node.Selected;
                        break;
                    case DeleteNodeMode.RemoveLeadIn:
                        remove = node.IsLeadIn;
                        break;
                    case DeleteNodeMode.RemoveLeadOut:
                        remove = node.IsLeadOut;
                        break;
                }

                if (remove == false)
                {
                    // This node is not selected, just add it and continue
                    if (node.OpCode == WinLaseOpcodes.NOP)
                    {
                        next = GetSegment(i + 1);
                        if (next != null &&
                            next.OpCode == WinLaseOpcodes.MOVETO &&
                            next.Selected)
                        {
                            node.Locked = false;
                            newSegmentList.Add(node);
                            continue;
                        }
                    }

                    switch (node.OpCode)
                    {
                        case WinLaseOpcodes.NOP:
                        case WinLaseOpcodes.POINT:
                        case WinLaseOpcodes.MOVETO:
                        case WinLaseOpcodes.VECTORPOINTTO:
                        case WinLaseOpcodes.VECTORTO:
                        case WinLaseOpcodes.LINETO:
                        case WinLaseOpcodes.EYEMARK:
                            // The bounds grow over the end points of every kept node. firstPass
                            // carries across calls so several paths share one box. Top takes the
                            // larger Y and bottom the smaller.
                            if (firstPass == true)
                            {
                                left = node.LineEnd.X;
                                right = left;
                                bottom = node.LineEnd.Y;
                                top = bottom;
                                firstPass = false;
                            }
                            else
                            {
                                left = Math.Min(node.LineEnd.X, left);
                                top = Math.Max(node.LineEnd.Y, top);
                                right = Math.Max(node.LineEnd.X, right);
                                bottom = Math.Min(node.LineEnd.Y, bottom);
                            }
                            break;
                    }

                    // Regular Vector added untouched.
                    node.Locked = false;
                    newSegmentList.Add(node);
                }
                else // This node Must be removed.
                {
                    switch (deleteMode)
                    {
                        case DeleteNodeMode.DeleteSelected:
                            node.ParentPolySegment.SelectSegment(node, false);
                            break;
                        case DeleteNodeMode.RemoveLeadIn:
                            // The node where a lead-in ends, or where a lead-out begins, is kept
                            // as an ordinary node instead of being removed.
                            if (node.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In)
                            {
                                node.LeadInOutType = LECSegment.SequenceLeadInOutType.Default;
                                node.Locked = false;
                                newSegmentList.Add(node);
                                continue;
                            }
                            break;
                        case DeleteNodeMode.RemoveLeadOut:
                            if (node.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
                            {
                                node.LeadInOutType = LECSegment.SequenceLeadInOutType.Default;
                                node.Locked = false;
                                newSegmentList.Add(node);
                                continue;
                            }
                            break;
                    }
                    next = GetSegment(i + 1);
                    // When the last node is removed, the previous survivor becomes the end. A
                    // drawn form becomes its move or end form, and a point or NOP left alone is
                    // dropped.
                    if (next == null)
                    {
                        if (node.OpCode == WinLaseOpcodes.POINT) // "Point" can't exist as an end-node with no start??  we can bail...
                        {
                            // Returning false here leaves the segment list unchanged.
                            return false;
                        }

                        // We need to modify or remove the previous node
                        prev = newSegmentList[newSegmentList.Count - 1];
                        switch (prev.OpCode)
                        {
                            case WinLaseOpcodes.NOP:
                            case WinLaseOpcodes.POINT: // last node in sequence has no vector, so remove it
                                newSegmentList.Remove(prev);
                                break;
                            case WinLaseOpcodes.LINETO:
                                prev.OpCode = WinLaseOpcodes.MOVETO;
                                break;
                            case WinLaseOpcodes.VECTORTO:
                                prev.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                                break;
                        }
                    }
                    else
                    {
                        switch (node.OpCode)
                        {
                            case WinLaseOpcodes.NOP:
                            case WinLaseOpcodes.POINT:
                                // See if the next node is a single point. If so it is removed as well
                                if (next.OpCode == WinLaseOpcodes.MOVETO)
                                {
                                    nextnext = GetSegment(i + 2);
                                    if (nextnext != null)
                                    {
                                        nextnext.LineBegin = new PointD(node.LineBegin);
                                    }
                                    i++;
                                    continue;
                                }

                                // Otherwise the following node takes over as the origin NOP, and
                                // the node after it is turned to its start form.
                                next.LineBegin = new PointD(node.LineBegin);
                                next.OpCode = WinLaseOpcodes.NOP;
                                nextnext = GetSegment(i + 2);
                                if (nextnext != null)
                                {
                                    if (nextnext.OpCode == WinLaseOpcodes.VECTORTO)
                                    {
                                        nextnext.OpCode = WinLaseOpcodes.LINETO;
                                    }
                                    else if (nextnext.OpCode == WinLaseOpcodes.VECTORPOINTTO)
                                    {
                                        nextnext.OpCode = WinLaseOpcodes.MOVETO;
                                    }
                                }
                                break;

                            // Removing a move also drops the kept node before it, and the
                            // following node inherits that node's start.
                            case WinLaseOpcodes.MOVETO:
                                // Need to remove the Previous node
                                prev = newSegmentList[newSegmentList.Count - 1];
                                next.LineBegin = new PointD(prev.LineBegin);
                                newSegmentList.Remove(prev);
                                break;

                            // Each removal hands its start point to the next node, so the path
                            // closes over the gap.
                            case WinLaseOpcodes.LINETO:
                                // The next node now begins the vector
                                next.LineBegin = new PointD(node.LineBegin);
                                if (next.OpCode == WinLaseOpcodes.VECTORTO)
                                {
                                    next.OpCode = WinLaseOpcodes.LINETO;
                                }
                                else if (next.OpCode == WinLaseOpcodes.VECTORPOINTTO)
                                {
                                    next.OpCode = WinLaseOpcodes.MOVETO;
                                }
                                break;

                            case WinLaseOpcodes.VECTORTO:
                                next.LineBegin = new PointD(node.LineBegin);
                                break;

                            // A removed end-of-vector node passes the end role back to the
                            // previous survivor.
                            case WinLaseOpcodes.VECTORPOINTTO:
                                // The previous node now ends the vector
                                prev = newSegmentList[newSegmentList.Count - 1];
                                if (prev.OpCode == WinLaseOpcodes.VECTORTO)
                                {
                                    prev.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                                }
                                else if (prev.OpCode == WinLaseOpcodes.LINETO)
                                {
                                    prev.OpCode = WinLaseOpcodes.MOVETO;
                                }
                                next.LineBegin = new PointD(node.LineBegin);
                                break;
                        }

                    }

                    // Done
                }
            }

            // Do the swap here so we don't do a foreach on the SegmentList vector
            this.SegmentList.Clear();
            this.SegmentList.AddRange(newSegmentList);

            // Return true if a drawable node is left.
            bool result = false;
            foreach (LECSegment n in this.SegmentList)
            {
                if (result) break;

                switch (n.OpCode)
                {
                    case WinLaseOpcodes.NOP:
                    case WinLaseOpcodes.MOVETO:
                    case WinLaseOpcodes.LINETO:
                    case WinLaseOpcodes.VECTORTO:
                    case WinLaseOpcodes.VECTORPOINTTO:
                    case WinLaseOpcodes.POINT:
                        result = true;
                        break;

                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Normalizes lineto, vectorto opcode limitations after layout changes, such as lead in or lead out
        /// </summary>
        /// <param name="ownerPolySegment"></param>
        /// <param name="SegmentList"></param>
        void NormalizeSegmentList(LECPolySegment ownerPolySegment, ObservableList<LECSegment> SegmentList)
        {
            // Empty input is left as is. A missing origin NOP is added, starting at the first
            // node's start.
            if (SegmentList == null || SegmentList.Count == 0)
            {
                return;
            }

            LECSegment startNode = SegmentList[0];
            LECSegment newStartNode;
            if (startNode.OpCode != WinLaseOpcodes.NOP)
            {
                // need the origin NOP
                newStartNode = new LECSegment(ownerPolySegment, WinLaseOpcodes.NOP, new PointD(0, 0), startNode.LineBegin);
                SegmentList.Insert(0, newStartNode);
            }
            int count = SegmentList.Count;

            LECSegment prev = null;
            for (int i = 0; i < count; i++)
            {
                LECSegment seg = SegmentList[i];
                // Normalizing also clears the selection of every node it visits.
                SelectSegment(seg, false);
                LECSegment next = null;
                if (i < count - 1)
                {
                    next = SegmentList[i + 1];
                }

                // The last node takes the end form of its kind: a move after a NOP, or a vector
                // end after a drawn line.
                if (next == null)
                {
                    switch (seg.OpCode)
                    {
                        case WinLaseOpcodes.LINETO:
                        case WinLaseOpcodes.VECTORTO:
                        case WinLaseOpcodes.VECTORPOINTTO:
                            switch (prev.OpCode)
                            {
                                case WinLaseOpcodes.NOP:
                                    seg.OpCode = WinLaseOpcodes.MOVETO;
                                    return;
                                case WinLaseOpcodes.LINETO:
                                case WinLaseOpcodes.VECTORTO:
                                    seg.OpCode = WinLaseOpcodes.VECTORPOINTTO;
                                    return;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // A vector straight after the NOP must be the starting form: LINETO or MOVETO.
                switch (seg.OpCode)
                {
                    case WinLaseOpcodes.VECTORTO:
                        if (prev.OpCode == WinLaseOpcodes.NOP)
                        {
                            seg.OpCode = WinLaseOpcodes.LINETO;
                        }
                        break;
                    case WinLaseOpcodes.VECTORPOINTTO:
                        if (prev.OpCode == WinLaseOpcodes.NOP)
                        {
                            seg.OpCode = WinLaseOpcodes.MOVETO;
                        }
                        break;
                    default:
                        break;
                }

                prev = seg;
            }
        }

        /// <summary>
        /// Rebuilds the path from back to front with a new origin NOP at the old end point, so
        /// every vector runs the other way.
        /// </summary>
        internal void ReverseCurve()
        {
            List<LECSegment> reversed = new List<LECSegment>();
            LECSegment seg; // the current/caller segment
            LECSegment segCopy = null; // the new illase segment 
            // loop over the list backwards; move to vector ends
            int count = SegmentList.Count;
            for (int i = count - 1; i > -1; i--)
            {
                // Look at the caller segment p1 - p2 with opcode
                seg = SegmentList[i];
                if (i == count - 1)
                {
                    // last segment is a nop to p1 
                    // the segment copies to iLASE must be in order, first is nop to last p1
                    segCopy = new LECSegment(this, WinLaseOpcodes.NOP, new PointD(0, 0), seg.LineEnd);
                    reversed.Add(segCopy);
                }

                // subsequently, the iLASE segments are built from the following moveset.
                // for vectors with opcode being lineto, change it to vectorpointto, 
                // for vectors with opcode being vectorpointto, change it to lineto, 
                // vectors with opcode being vectorto or moveto keep their opcode
                switch (seg.OpCode)
                {
                    // The old origin NOP at index 0 is skipped, because the new NOP already stands
                    // for it.
                    case WinLaseOpcodes.NOP:
                        continue; //continue the for-loop; nop shouldnt happen during intermediate points in loop
                    case WinLaseOpcodes.LINETO:
                        segCopy = new LECSegment(this, WinLaseOpcodes.VECTORPOINTTO, seg.LineEnd, seg.LineBegin);
                        break;
                    case WinLaseOpcodes.VECTORTO:
                        segCopy = new LECSegment(this, WinLaseOpcodes.VECTORTO, seg.LineEnd, seg.LineBegin);
                        break;
                    case WinLaseOpcodes.VECTORPOINTTO:
                        segCopy = new LECSegment(this, WinLaseOpcodes.LINETO, seg.LineEnd, seg.LineBegin);
                        break;
                    case WinLaseOpcodes.MOVETO:
                        segCopy = new LECSegment(this, WinLaseOpcodes.MOVETO, seg.LineEnd, seg.LineBegin);
                        break;
                }

                reversed.Add(segCopy);

            }

            // Reversal produces new segments, so the old segments' selection and ramp settings are
            // not carried over.
            this.SegmentList.Clear();
            this.SegmentList.AddRange(reversed);
        }

        /// <summary>
        /// Returns a segment from the polysegments list
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal LECSegment GetSegment(int index)
        {
            // Returns null for any index outside the list instead of throwing.
            if (index < 0 || SegmentList.Count == 0)
            {
                return null;
            }
            else if (index <= SegmentList.Count - 1)
            {
                return this.SegmentList[index];
            }

            return null;
        }

        /// <summary>
        /// Returns any one selected node, because the selection is a set with no defined order.
        /// </summary>
        internal LECSegment GetSelectedSegment()
        {
            return SelectedSegmentList.FirstOrDefault();
        }

        /// <summary>
        /// Past the last node, this continues into the next path's first node. It returns null
        /// after the final path.
        /// </summary>
        internal LECSegment GetNextVectorSegment(LECSegment currentSegment)
        {
            int segIndex = SegmentList.IndexOf(currentSegment);
            if (segIndex < SegmentList.Count - 1)
            {
                return SegmentList[segIndex + 1];
            }
            // Are we at the end of all the LaserSegments.  Don't require a wrap around 
            int polyIndex = ParentList.IndexOf(this);
            if (polyIndex == ParentList.Count - 1)
            {
                return null;
            }

            LECPolySegment nextPolySeg = this.ParentList[polyIndex + 1];

            return nextPolySeg.SegmentList[0];
        }

        /// <summary>
        /// Returns true if Given Segment is the first one in the list.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal bool IsFirst(LECSegment node)
        {
            // Item index
            if (SegmentList.IndexOf(node) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if given Segment is the last one in the list
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal bool IsLast(LECSegment node)
        {
            if (SegmentList.IndexOf(node) == SegmentList.Count - 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the nearest PowerRampingNode that is not of type MappingPowerRampType.None
        /// </summary>
        /// <param name="currentSegment"></param>
        /// <returns></returns>
        internal LECSegment GetPreviousPowerInflectionNode(LECSegment currentSegment)
        {
            int currSegIdx = SegmentList.IndexOf(currentSegment);
            LECSegment seg = null;
            for(int i = currSegIdx - 1; i >=0 ;i--)
            {
                seg = SegmentList[i];
                if(seg.PowerRampType != LECSegment.SegmentPowerRampType.None)
                {
                    return seg;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the nearest PowerRampingNode that is not of type MappingPowerRampType.None
        /// </summary>
        /// <param name="currentSegment"></param>
        /// <returns></returns>
        internal LECSegment GetNextPowerInflectionNode(LECSegment currentSegment)
        {
            int currSegIdx = SegmentList.IndexOf(currentSegment);
            // The last node has nothing after it, so this returns null.
            if (currSegIdx >= SegmentList.Count - 1 )
            {
                return null;
            }
            LECSegment seg = null;
            for (int i = currSegIdx + 1; i < SegmentList.Count; i++)
            {
                seg = SegmentList[i];
                if (seg.PowerRampType != LECSegment.SegmentPowerRampType.None)
                {
                    return seg;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the nearest PowerRampingNode that is of type MappingPowerRampType.None
        /// </summary>
        /// <param name="currentSegment"></param>
        /// <returns></returns>
        internal LECSegment GetPreviousVectorNode(LECSegment currentSegment)
        {
            int currSegIdx = SegmentList.IndexOf(currentSegment);
            LECSegment seg = null;
            for (int i = currSegIdx - 1; i >= 0; i--)
            {
                seg = SegmentList[i];
                if (seg.PowerRampType == LECSegment.SegmentPowerRampType.None || (
                    seg.PowerRampType == LECSegment.SegmentPowerRampType.Begin && 
                    seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Default || seg.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_In))
                {
                    return seg;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the nearest PowerRampingNode that is of type MappingPowerRampType.None
        /// </summary>
        /// <param name="currentSegment"></param>
        /// <returns></returns>
        internal LECSegment GetNextVectorNode(LECSegment currentSegment)
        {
            int currSegIdx = SegmentList.IndexOf(currentSegment);
            if (currSegIdx >= SegmentList.Count - 1)
            {
                return null;
            }

            LECSegment seg = null;
            for (int i = currSegIdx + 1; i < SegmentList.Count; i++)
            {
                seg = SegmentList[i];
                if (seg.PowerRampType == LECSegment.SegmentPowerRampType.None || (
                    seg.PowerRampType == LECSegment.SegmentPowerRampType.End && 
                    seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Default || seg.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out))
                {
                    return seg;
                }

            }
            return null;
        }

        /// <summary>
        /// Returns the power percentage at a node, interpolated between the surrounding ramp nodes.
        /// </summary>
        internal float GetIncrementalPowerAtNode(LECSegment currentSegment)
        {
            // Ramp nodes (Begin, End, Inflection) carry their own target power. Only plain nodes
            // between them get an interpolated value.
            if (currentSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
            {
                return currentSegment.TargetPercentPower;
            }
            LECSegment previous = GetPreviousPowerInflectionNode(currentSegment);
            // With no ramp node before this one, nothing can be interpolated, so the node keeps
            // its own target.
            if (previous == null)
            {
                return currentSegment.TargetPercentPower;
            }
            // Find the next
            LECSegment next = GetNextPowerInflectionNode(currentSegment);
            // Past the last ramp node the power holds at the previous node's target.
            if (next == null)
            {
                return previous.TargetPercentPower;
            }
            // if we have an incremental change
            double lengthToThisNode = this.VectorLength(previous, currentSegment, false);
            double totalLength = this.VectorLength(previous, next, false);

            // When the two bounding nodes sit at the same place, the span length is zero. This
            // returns 0 rather than dividing by zero.
            if (totalLength == 0)
            {
                return 0;
            }

            float totalIncrement = next.TargetPercentPower - previous.TargetPercentPower;

            // The ramp is linear in path length between the two bounding nodes. For example,
            // previous 20 %, next 60 %, 3 units into a 10-unit span gives 20 + (3 / 10) * 40 = 32
            // %.
            float thisIncrement = (float)(lengthToThisNode / totalLength) * totalIncrement;

            return previous.TargetPercentPower + thisIncrement;
        }

        /// <summary>
        /// Returns the path length from the first segment after the origin NOP up to and including
        /// the given segment. Returns 0 for null or when there is nothing after the NOP.
        /// </summary>
        internal double LengthTo(LECSegment currentSegment)
        {
            if (currentSegment == null)
            {
                return 0.0;
            }

            // Index 0 is the origin NOP, so measuring begins at the first drawn segment, lead-in
            // included.
            LECSegment begin = GetSegment(1); // This includes lead in's as a component of length
            if (begin == null)
            {
                return 0.0;
            }

            return VectorLength(begin, currentSegment, true);
        }

        /// <summary>
        /// Sums segment lengths from the start segment to the end segment. The start segment's own
        /// length is counted only when includeLengthOfStartSegment is true.
        /// </summary>
        internal double VectorLength(LECSegment startSegment, LECSegment endSegment, bool includeLengthOfStartSegment)
        {
            // do a loop
            int startIndex = SegmentList.IndexOf(startSegment);
            if(!includeLengthOfStartSegment)
            {
                // ignores the vector length of the specified Point P1
                startIndex += 1;
            }
            int endIndex = SegmentList.IndexOf(endSegment);

            double totalLength = 0;

            LECSegment seg = null;
            // The range is inclusive of the end segment. If either segment is not in the list,
            // IndexOf gives -1, which shifts or empties the range.
            for (int i = startIndex; i < endIndex + 1; i++)
            {
                seg = SegmentList[i];
                totalLength += seg.Length;
            }
            return totalLength;
        }
        #endregion
    }

}
