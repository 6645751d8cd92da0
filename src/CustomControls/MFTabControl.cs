/*
 * Builds a custom-drawn tab control from a standard TabControl. The converting constructor copies
 * its layout and pages, puts one MFTab header per page in a strip along the bottom edge, and puts
 * itself in the source's place in the parent. Only the selected page is a child control at any
 * time. setSelectedIndex swaps the page, moves the header bars and raises SelectedIndexChanged.
 * Pages and headers are matched by index, so TabPages and tabList must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MaskFit.CustomControls
{
  public class MFTabControl : Control
  {
    public class TabPageCollection : IList<MFTabPage>
    {
      private MFTabControl _owner;
      private List<MFTabPage> _tabPageList = new List<MFTabPage>();

      public TabPageCollection(MFTabControl owner)
      {
        if (owner == null) throw new ArgumentNullException("owner is null");
        _owner = owner;
      }

      public void Add(MFTabPage tabPage)
      {
        // Adding a page that is already in the list does nothing, so each page appears at most
        // once.
        if (!_tabPageList.Contains(tabPage))
        {
          _tabPageList.Add(tabPage);
        }
      }

      public IEnumerator<MFTabPage> GetEnumerator()
      {
        return _tabPageList.GetEnumerator();
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
        return this.GetEnumerator();
      }

      #region ICollection<MFTabPage> Members


      public bool IsReadOnly
      {
        get { return false; }
      }

      public int Count
      {
        get { return _tabPageList.Count; }
      }

      public bool Remove(MFTabPage tabPage)
      {
        return _tabPageList.Remove(tabPage);
      }

      public void CopyTo(MFTabPage[] array, int arrayIndex)
      {
        _tabPageList.CopyTo(array, arrayIndex);
      }

      public bool Contains(MFTabPage tabPage)
      {
        return _tabPageList.Contains(tabPage);
      }

      public void Clear()
      {
        _tabPageList.Clear();
      }

      #endregion

      #region IList<MFTabPage> Members

      public MFTabPage this[int index]
      {
        get
        {
          // A read outside the range returns null instead of throwing, but the setter still throws
          // through List.
          if (index < 0 || index >= _tabPageList.Count)
            return null;
          return _tabPageList[index];
        }
        set
        {
          _tabPageList[index] = value;
        }
      }

      public void RemoveAt(int index)
      {
        _tabPageList.RemoveAt(index);
      }

      public void Insert(int index, MFTabPage tabPage)
      {
        // Insert also skips a page that is already present and leaves the list unchanged.
        if (!_tabPageList.Contains(tabPage))
        {
          _tabPageList.Insert(index, tabPage);
        }
      }

      public int IndexOf(MFTabPage tabPage)
      {
        return _tabPageList.IndexOf(tabPage);
      }
      #endregion
    }

    public event EventHandler SelectedIndexChanged;

    private MFTabControl.TabPageCollection _tabPages;
    public MFTabControl.TabPageCollection TabPages
    {
      get { return _tabPages; }
    }

    public int TabHeight { get; set; }

    /// <summary>
    /// -1 means that no page is shown.
    /// </summary>
    private int _selectedIndex = -1;
    private List<MFTab> tabList = new List<MFTab>();

    public int SelectedIndex
    {
      get { return _selectedIndex; }
      // Assigning the current value does nothing and raises no event. A header click calls
      // setSelectedIndex directly, without this check.
      set { if (_selectedIndex != value) setSelectedIndex(value); }
    }

    public override Color BackColor
    {
      get
      {
        return base.BackColor;
      }
      set
      {
        // Only headers that already exist are updated here. Headers created later copy their
        // colors from the control when they are built.
        for (int i = 0; i < tabList.Count; i++)
        {
          MFTab tab = tabList[i];
          tab.BackColor = value;
        }
        base.BackColor = value;
      }
    }

    public override Color ForeColor
    {
      get
      {
        return base.ForeColor;
      }
      set
      {
        for (int i = 0; i < tabList.Count; i++)
        {
          MFTab tab = tabList[i];
          tab.ForeColor = value;
        }
        base.ForeColor = value;
      }
    }

    private Color _highlighColor;
    public virtual Color HighlightColor
    {
      get
      {
        return _highlighColor;
      }
      set
      {
        for (int i = 0; i < tabList.Count; i++)
        {
          MFTab tab = tabList[i];
          tab.HighlightColor = value;
        }
        _highlighColor = value;
      }
    }

    public MFTabControl()
    {
      _tabPages = new TabPageCollection(this);
      TabHeight = 44;
      // No headers exist yet, so this only stores the color.
      HighlightColor = Color.White;
    }

    public MFTabControl(TabControl tabControl)
      : this()
    {
      Tag = tabControl.Tag;
      Name = tabControl.Name;
      Anchor = tabControl.Anchor;
      Location = tabControl.Location;
      Size = tabControl.Size;
      TabIndex = tabControl.TabIndex;
      TabStop = tabControl.TabStop;
      Enabled = tabControl.Enabled;
      Font = tabControl.Font;
      foreach (TabPage tabPage in tabControl.TabPages)
      {
        TabPages.Add(new MFTabPage(tabPage));
      }

      // A source selection outside the range leaves -1 and no page is shown. This runs before the
      // headers exist, so setSelectedIndex finds tabList empty, and the header bar is set instead
      // when each header is built.
      if (TabPages.Count > 0 && tabControl.SelectedIndex >= 0
        && tabControl.SelectedIndex < TabPages.Count)
      {
        SelectedIndex = tabControl.SelectedIndex;
      }

      if (_tabPages.Count > 0)
      {
        // The width is split evenly, and the last tab takes the remainder. For example, Width 500
        // with 3 pages gives widths 166, 166 and 168 at Left 0, 166 and 332.
        int widthToGrab = Width / _tabPages.Count;
        int widthToGrabLast = Width - widthToGrab * (_tabPages.Count - 1);
        for (int i = 0; i < _tabPages.Count; i++)
        {
          int width = (i == _tabPages.Count - 1) ? widthToGrabLast : widthToGrab;
          MFTab tab = new MFTab();
          MFTabPage tabPage = _tabPages[i];
          // Tag holds the page index, which myTab_Click reads back.
          tab.Tag = i;
          tab.Width = width;
          tab.Height = TabHeight;
          tab.Left = widthToGrab * i;
          // The headers sit in a strip TabHeight tall along the bottom, and the selected page
          // fills the area above it.
          tab.Top = Height - TabHeight;
          tab.Text = tabPage.Text;
          tab.ForeColor = ForeColor;
          tab.BackColor = BackColor;
          tab.HighlightColor = HighlightColor;
          tab.Font = Font;
          tab.IsSelected = (i == SelectedIndex);
          tab.Click += new EventHandler(myTab_Click);
          Controls.Add(tab);
          tabList.Add(tab);
        }
      }

      Control parent = tabControl.Parent;
      if (parent != null)
      {
        // Removing the source and adding this control puts it among the parent's children in place
        // of the source.
        parent.Controls.Remove(tabControl);
        parent.Controls.Add(this);
      }
    }

    void myTab_Click(object sender, EventArgs e)
    {
      MFTab tab = sender as MFTab;
      // The range check ignores a header whose page index is no longer in TabPages.
      if (tab != null && (int)tab.Tag >= 0 && (int)tab.Tag < TabPages.Count)
      {
        int index = (int)tab.Tag;
        setSelectedIndex(index);
      }
    }

    private void setSelectedIndex(int index)
    {
      // The page currently shown is removed and its header bar is cleared before the new page is
      // shown.
      if (_selectedIndex >= 0)
      {
        MFTabPage currentPage = _tabPages[_selectedIndex];
        Controls.Remove(currentPage);
        if (_selectedIndex < tabList.Count)
        {
          MFTab tab = tabList[_selectedIndex];
          tab.IsSelected = false;
          tab.Invalidate();
        }
      }

      // An index outside the range only clears the current page, but the index is still stored
      // below.
      if (index >= 0 && index < _tabPages.Count)
      {
        MFTabPage tabPage = _tabPages[index];
        tabPage.Top = 0;
        tabPage.Left = 0;
        tabPage.Width = Width;
        // The page leaves TabHeight free at the bottom for the headers. For example, Height 300
        // gives a page 256 tall.
        tabPage.Height = Height - TabHeight;
        Controls.Add(tabPage);
        if (index >= 0 && index < tabList.Count)
        {
          MFTab tab = tabList[index];
          tab.IsSelected = true;
          tab.Invalidate();
        }
      }

      Invalidate();
      // The index is stored only after the swap, so the removal above still used the old index.
      _selectedIndex = index;

      // The event is raised after the new index is stored, so handlers read the new SelectedIndex.
      if (SelectedIndexChanged != null)
      {
        EventArgs e = new EventArgs();
        SelectedIndexChanged(this, e);
      }
    }

    public void SetTabText(int index, string text)
    {
      // The index must be valid in tabList, or the List indexer throws.
      tabList[index].Text = text;
      _tabPages[index].Text = text;
    }
  }
}
