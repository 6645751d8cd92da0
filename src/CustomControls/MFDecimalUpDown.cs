/*
 * A hand-drawn numeric spinner: a child Label shows the value, and two rectangles on the right
 * edge act as up and down buttons painted in OnPaint. Pressing a button steps the value once, then
 * starts a threading timer that repeats the step after 400 ms and every 200 ms after that until
 * mouse-up disposes it. Each repeat is posted back to the UI thread with BeginInvoke. The Value
 * setter clamps to Minimum..Maximum, refreshes the label and raises ValueChanged. Step sizes come
 * from the adaptive increment list and fall back to Increment. initializeOwnParts must create the
 * label before Value or a changed DecimalPlaces touch it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Runtime.CompilerServices;
using System.Threading;
using MaskFit.Common;

namespace MaskFit.CustomControls
{
  public class MFDecimalUpDown : Control
  {
    /// <summary>
    /// Backing delegate for ValueChanged, invoked from updateValue after every Value assignment.
    /// </summary>
    private ValueChangedEvent _valueChanged; 

    public    event ValueChangedEvent ValueChanged
    {
      // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls cannot
      // lose a handler while the delegate is being combined.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        _valueChanged += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        _valueChanged -= value;
      }
    }

    /// <summary>
    /// Delay before the first auto-repeat and the period between repeats, both passed to the timer
    /// in setRepeatingTimer.
    /// </summary>
    private int _repeatingDueTimeMSec = 400;
    private int _repeatingPeriodMSec  = 200;
    /// <summary>
    /// Non-null only while a button is held; setRepeatingTimer creates it and releaseRepeatingTimer
    /// disposes it.
    /// </summary>
    private System.Threading.Timer _repeatingTimer;

    /// <summary>
    /// Searched in insertion order and the first match wins, so entries need adding from the
    /// smallest bound upward; otherwise a larger bound shadows smaller ones.
    /// </summary>
    private List<MFAdaptiveIncrement> _increments = new List<MFAdaptiveIncrement>();
    
    public decimal  Increment { get; set; }
    public decimal  Maximum   { get; set; }
    public decimal  Minimum   { get; set; }
    private decimal _value;
    public decimal Value {
      get { return _value; }
      // Assignments are clamped, e.g. with Minimum 0 and Maximum 100 setting 120 stores 100.
      // ValueChanged fires even when the stored value did not change. Button enabled flags are
      // recomputed only by upValue and downValue, not here.
      set {
        _value = value;
        if (_value < Minimum) _value = Minimum;
        if (_value > Maximum) _value = Maximum;
        updateValue();    
        this.Invalidate();
      }
    }

    private int _decimalPlaces;
    public  int DecimalPlaces {
      get { return _decimalPlaces; }
      set {
        // The format and label change only when the count differs, so the first constructor's
        // DecimalPlaces = 0 leaves the label untouched because the field already holds 0.
        bool changed = _decimalPlaces != value;
        _decimalPlaces = value;
        if (changed)
        {
          updateFormat();
          updateDisplayValue();
          this.Invalidate();
        }
      }
    }

    public Boolean ReadOnly { get; set; }

    /// <summary>
    /// Used both for painting and for hit-testing in OnMouseDown; computed once from the size given
    /// to initializeOwnParts.
    /// </summary>
    Rectangle _upButtonRect;
    public String UpButtonText { get; set; }
		/// <summary>
		/// Recomputed only by updateUpDownEnabled after a successful step; a disabled button
		/// ignores presses and paints in ButtonDisabledColor.
		/// </summary>
		private Boolean _upButtonEnabled   = true;
    private Boolean _upButtonPressed   = false;

    Rectangle _downButtonRect;
    public String DownButtonText { get; set; }
		private Boolean _downButtonEnabled = true;
    private Boolean _downButtonPressed = false;

    public Font ButtonFont { get; set; }
    public Color ButtonBackColor { get; set; }
    public Color ButtonHighlightColor { get; set;}
    public Color ButtonDisabledColor { get; set; }
    public Color ButtonBorderColor { get; set; }
    public int ButtonWidth { get; set; }

    Label valueLabel;
    public Color ButtonForeColor { get; set; }

    public Color BorderColor { get; set; }
    
    public MFDecimalUpDown(Size size)
    {
      this.Font = new Font("Segoe UI", 16F, FontStyle.Regular);
      this.ForeColor = Color.Black;
      this.BackColor = Color.White;
      initializeOwnParts(size);
      this.Increment = 1;
      this.Minimum = 0;
      this.Maximum = 100;
      this.DecimalPlaces = 0;
    }
    /// <summary>
    /// Replaces an existing NumericUpDown in place: copies its limits, layout and colors, then
    /// swaps this control into the same parent's Controls collection.
    /// </summary>
    public MFDecimalUpDown(NumericUpDown numericUpDown)
    {
      this.Increment = numericUpDown.Increment;
      this.Minimum = numericUpDown.Minimum;
      this.Maximum = numericUpDown.Maximum;
      this.Anchor = numericUpDown.Anchor;
      this.Dock = numericUpDown.Dock;
      this.Location = numericUpDown.Location;
      this.Enabled = numericUpDown.Enabled;
      this.ReadOnly = numericUpDown.ReadOnly;
      this.TabIndex = numericUpDown.TabIndex;
      this.TabStop = numericUpDown.TabStop;
      this.BackColor = numericUpDown.BackColor;
      this.Font = numericUpDown.Font;
      this.ForeColor = numericUpDown.ForeColor;
      
      // The copied Font, ForeColor and BackColor must be set before this call, because the new
      // label takes them from this control.
      initializeOwnParts(numericUpDown.Size);

      if (numericUpDown.Parent != null)
      {
        Control parent = numericUpDown.Parent;
        parent.Controls.Remove(numericUpDown);
        parent.Controls.Add(this);
      }
      
      // Value is assigned only after the label exists and the limits are copied, so it is clamped
      // correctly. Setting DecimalPlaces to 2 afterwards differs from the initial 0, so the label
      // is reformatted.
      Value = numericUpDown.Value;
      this.DecimalPlaces = 2;
    }

    private void initializeOwnParts(Size size)
    { 
      this.Size = size;

      // Calculate the button button for up
      ButtonWidth = 32;
      ButtonForeColor = Color.Black;
      
      BorderColor = Color.Black;

      // The buttons occupy the rightmost ButtonWidth pixels. With Height 45, up is 22 tall at y 0
      // and down starts at y 22 and is 23 tall, so any odd pixel goes to the down button.
      Point upButtonLocation  = new Point(this.Width - ButtonWidth, 0);
      Size  upButtonSize      = new Size(ButtonWidth, this.Height / 2);
      _upButtonRect           = new Rectangle(upButtonLocation.X, upButtonLocation.Y, upButtonSize.Width, upButtonSize.Height);
      UpButtonText            = "▲";
      ButtonFont              = new Font("Segoe UI",12F,FontStyle.Regular); 
      ButtonBackColor         = Globals.ButtonBackColor;
      ButtonDisabledColor     = Globals.ButtonDisabledColor;
      ButtonHighlightColor    = Globals.ButtonHighlightColor;
			ButtonBorderColor       = Globals.ButtonBorderColor;

      Point downButtonLocation  = new Point(this.Width - ButtonWidth, this.Height/2);
      Size  downButtonSize      = new Size(ButtonWidth, this.Height - this.Height/2);
      _downButtonRect           = new Rectangle(downButtonLocation.X, downButtonLocation.Y, downButtonSize.Width, downButtonSize.Height);
      DownButtonText            = "▼";

      Point   labelLocation = new Point(1, 1);
      // The label is inset one pixel from the top, left and bottom so the border drawn in OnPaint
      // stays visible, and it stops where the buttons begin.
      Size    labelSize     = new Size(this.Width - ButtonWidth - 1, this.Height - 2);
      valueLabel            = new Label();
      valueLabel.Location   = labelLocation;
      valueLabel.Size       = labelSize;
      valueLabel.Font       = this.Font;
      valueLabel.ForeColor  = this.ForeColor;
      valueLabel.BackColor  = this.BackColor;
      Controls.Add(valueLabel);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // Height - 1 keeps the bottom border line inside the drawable area.
      Rectangle borderRect = new Rectangle(0, 0, this.Width, this.Height - 1);
      Pen   borderPen = new Pen(BorderColor);
      e.Graphics.DrawRectangle(borderPen, borderRect);

      Pen   borderButtonPen = new Pen(ButtonBorderColor);
			Utils.FillRoundedRectangle(e.Graphics, borderButtonPen, getUpButtonBackColor(), _upButtonRect, 
				new Size(6, 6));    
      // Draw Up Button arrow
			Brush fontBrush       = new SolidBrush(ForeColor);

      StringFormat sf       = new StringFormat();
      sf.Alignment          = StringAlignment.Center;
      sf.LineAlignment      = StringAlignment.Center;
      RectangleF upRectF    = new RectangleF(_upButtonRect.X, _upButtonRect.Y, _upButtonRect.Width, _upButtonRect.Height);

      e.Graphics.DrawString(UpButtonText, ButtonFont, fontBrush, upRectF, sf);

      // Draw Down Button arrow
			Utils.FillRoundedRectangle(e.Graphics, borderButtonPen, getDownButtonBackColor(), _downButtonRect, 
				new Size(6, 6));    

      RectangleF downRectF  = new RectangleF(_downButtonRect.X, _downButtonRect.Y, _downButtonRect.Width, _downButtonRect.Height);
      e.Graphics.DrawString(DownButtonText, ButtonFont, fontBrush, downRectF, sf);

      base.OnPaint(e);
    }

   
    /// <summary>
    /// Disabled takes precedence over pressed, so a held button that reaches its limit on a repeat
    /// paints disabled.
    /// </summary>
    Color getUpButtonBackColor()
    {
      if ( !_upButtonEnabled)         return ButtonDisabledColor;
      if (_upButtonPressed == true)   return ButtonHighlightColor;
                                      return ButtonBackColor;
    }
    Color getDownButtonBackColor()
    {
      if (!_downButtonEnabled)          return ButtonDisabledColor;
      if (_downButtonPressed == true)   return ButtonHighlightColor;
                                        return ButtonBackColor;
    }

    /// <summary>
    /// An enabled button steps immediately and then arms the auto-repeat; presses elsewhere go to
    /// the base handler.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (_upButtonEnabled && _upButtonRect.Contains(e.X, e.Y))
      {
        _upButtonPressed = true;
        upValue();
        setRepeatingTimer();
        Invalidate();
      }
      else if (_downButtonEnabled && _downButtonRect.Contains(e.X, e.Y))
      {
        _downButtonPressed = true;
        downValue();
        setRepeatingTimer();
        this.Invalidate();
      }
      else base.OnMouseDown(e);                 
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
    }
    /// <summary>
    /// Clearing the pressed flag before the queued timer callbacks run makes any already-posted
    /// repeat do nothing.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (_upButtonPressed == true)
      {
        _upButtonPressed = false;
        releaseRepeatingTimer();
        Invalidate();
      }
      else if( _downButtonPressed == true)
      {              
        _downButtonPressed = false;
        releaseRepeatingTimer();
        Invalidate();
      }
      else base.OnMouseUp(e);
    }

    /// <summary>
    /// At Value == Maximum the up button is disabled; at Value == Minimum the down button is.
    /// </summary>
    void updateUpDownEnabled()
    {
      _upButtonEnabled    = ( (Value < Maximum) );
      _downButtonEnabled  = ( (Value > Minimum) );
    }

    /// <summary>
    /// Steps only if the whole increment fits. With Value 98, step 5 and Maximum 100, 103 exceeds
    /// the limit, so the value stays at 98 rather than being clamped to 100. The label is first set
    /// to the old value, then the Value setter overwrites it with the new one.
    /// </summary>
    void upValue()
    {     
      decimal increment = getIncrementForValue(Value);
      if ((Value + increment) <= Maximum)
      { 
        valueLabel.Text = Value.ToString(_labelFormat);
        Value += increment;
        updateUpDownEnabled();
      }
    }

    void downValue()
    {
      decimal decrement = getDecrementForValue(Value);
      if ((Value - decrement) >= Minimum)
      {
        valueLabel.Text = Value.ToString(_labelFormat);
        Value -= decrement;
        updateUpDownEnabled();
      }
    }

    void setRepeatingTimer()
    {
      // Disposing any earlier timer first ensures only one timer drives repeats.
      releaseRepeatingTimer();
      _repeatingTimer = new System.Threading.Timer(repeatingTimer_Fire, this, _repeatingDueTimeMSec, _repeatingPeriodMSec);
    }

    void releaseRepeatingTimer()
    {
      if (_repeatingTimer != null)
      {
        _repeatingTimer.Dispose();
        _repeatingTimer = null;
      }
    }

    /// <summary>
    /// Runs on a thread-pool thread. BeginInvoke posts the work to the UI thread, where the label
    /// and pressed flags are safely read and updated. The flags are checked again there, so a tick
    /// queued before mouse-up is ignored.
    /// </summary>
    void repeatingTimer_Fire(Object state)
    {
      BeginInvoke(new Action(() =>
        {                           
          if (_upButtonPressed == true) 
          { upValue(); Invalidate(); }
          else if (_downButtonPressed == true) 
          { downValue(); Invalidate(); }
        }));           
    }

    /// <summary>
    /// Appends without sorting; see the ordering rule on _increments.
    /// </summary>
    public void AddIncrement(decimal incr, decimal forValueLessThan)
    {
      MFAdaptiveIncrement adaptiveInc = new MFAdaptiveIncrement(incr, forValueLessThan);
      _increments.Add(adaptiveInc);
    }

    String _labelFormat = "F0";
    /// <summary>
    /// Builds a fixed-point format such as "F2", which shows 12.5 as 12.50. A negative count leaves
    /// plain "F", which uses the culture's default digit count.
    /// </summary>
    void updateFormat()
    {
      String format = "F";
      if (_decimalPlaces >= 0)
      {
        format = "F" + _decimalPlaces;
      }
      _labelFormat = format;
    }

    void updateDisplayValue()
    {
      valueLabel.Text = Value.ToString(_labelFormat);
    }

    void updateValue()
    {
      updateDisplayValue();
      if (_valueChanged != null)
      {
        _valueChanged(this, new EventArgs());
      }
    }

    /// <summary>
    /// Picks the first entry whose bound exceeds the value. With (1, &lt;10) then (5, &lt;100),
    /// value 9 steps by 1 to 10 and value 10 steps by 5.
    /// </summary>
    decimal getIncrementForValue(decimal value)
    {
      foreach (MFAdaptiveIncrement ai in _increments)
      {
        if (value < ai.MaximumValue)
        {
          return ai.Increment;
        }
      }
      return Increment;
    }
    /// <summary>
    /// Uses &lt;= so that at a bound the smaller step applies going down. With the entries above,
    /// 10 steps by 1 back to 9, mirroring the step up from 9, while 15 steps by 5 to 10.
    /// </summary>
    decimal getDecrementForValue(decimal value)
    {
      foreach (MFAdaptiveIncrement ai in _increments)
      {
        if (value <= ai.MaximumValue)
        {
          return ai.Increment;
        }
      }
      return Increment;
    }
  }
}
