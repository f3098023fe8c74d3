/*
 * Places the Prev and Next navigation buttons at one of three vertical anchors (top, middle or
 * bottom) on the default picture. The anchor points are computed once, from ElementConfig's
 * default picture size, when the object is built. It also keeps at most one button per NavCommand:
 * SetButton replaces an earlier button for the same command, and GetButton returns null for a
 * command that was never set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elm.Draw;

namespace Elm {
  public class ButtonInfo {
    public enum Location {Top, Middle, Bottom};
    /// <summary>
    /// Horizontal inset as a fraction of picture width: with a width of 1000, PrevX is 46.6 and
    /// NextX is 953.4.
    /// </summary>
    private const float _xPercent = .0466f;
    /// <summary>
    /// Vertical inset as a fraction of picture height: with a height of 600, TopY is 18, MiddleY is
    /// 300 and BottomY is 582.
    /// </summary>
    private const float _yPercent = .03f;

    private Location _currentLocation = Location.Bottom;
    private IDictionary<String, Location> _nameToLocationMap;
    private IDictionary<Location, PointF> _prevLocationMap;
    private IDictionary<Location, PointF> _nextLocationMap;
    private IDictionary<NavCommand, ElmButton> _buttonMap = new Dictionary<NavCommand, ElmButton>();

    public ButtonInfo() {
      // The anchors are fixed here, so later changes to ElementConfig's default size do not move
      // them.
      LoadLocationMaps();
    }

    public ElmButton GetButton(NavCommand command) {
      if (!_buttonMap.Keys.Contains(command)) {
        return null;
      }
      return _buttonMap[command];
    }

    public void SetButton(ElmButton button) {
      if (_buttonMap.Keys.Contains(button.Command)) { 
        _buttonMap[button.Command] = button;
      } else {
        _buttonMap.Add(button.Command, button);
      }
    }

    public void LocateButton(ElmButton button, Location location) {
      PointF point;
      // Only at Bottom is the button lifted by its own height, so its lower edge sits on BottomY.
      // At Top and Middle its upper edge sits on the anchor.
      float yAdj = location == Location.Bottom ? -button.SizeF.Height : 0f;  
      if (button.Command == NavCommand.Prev) {
        point = GetPrevLocation(location);
        point.Y += yAdj;
      }
      else if (button.Command == NavCommand.Next) {
        point = GetNextLocation(location);
        // Right-aligns Next on NextX. For example, a button 100 wide and 40 high at Bottom on a
        // 1000 by 600 picture gives (853.4, 542), which Point.Ceiling rounds up to (854, 542).
        point.X -= button.SizeF.Width;
        point.Y += yAdj;
      } else {
        // Commands other than Prev and Next are placed at the origin.
        point = new PointF(0f, 0f);
      }

      button.LocationF = Point.Ceiling(point);
    }

    public Location CurrentLocation { 
      get { return _currentLocation;} 
      set { _currentLocation = value;} 
    }

    public PointF GetPrevLocation(Location location) {
      return _prevLocationMap[location];
    }
    
    public PointF GetNextLocation(Location location) {
      return _nextLocationMap[location];
    }

    public void Reset() {
      _buttonMap.Clear();
    }

    private void LoadLocationMaps() {
      _nameToLocationMap = new Dictionary<string, Location>();
      _nameToLocationMap.Add("Top", Location.Top);
      _nameToLocationMap.Add("Middle", Location.Middle);
      _nameToLocationMap.Add("Bottom", Location.Bottom);

      _prevLocationMap = new Dictionary<Location, PointF>();
      _nextLocationMap = new Dictionary<Location, PointF>();

      _prevLocationMap.Add(Location.Top, new PointF(PrevX, TopY));
      _nextLocationMap.Add(Location.Top, new PointF(NextX, TopY));
      
      _prevLocationMap.Add(Location.Middle, new PointF(PrevX, MiddleY));
      _nextLocationMap.Add(Location.Middle, new PointF(NextX, MiddleY));
      
      _prevLocationMap.Add(Location.Bottom, new PointF(PrevX, BottomY));
      _nextLocationMap.Add(Location.Bottom, new PointF(NextX, BottomY));
    }

    #region Props
    
    private float PrevX {
      get { return ElementConfig.DefaultPictureWidth * _xPercent; }
    }

    private float NextX {
      get { return ElementConfig.DefaultPictureWidth * (1f - _xPercent); } 
    }

    private float TopY {
      get { return  ElementConfig.DefaultPictureHeight * _yPercent; } 
    }

    private float MiddleY {
      get { return ElementConfig.DefaultPictureHeight / 2f; }
    }

    private float BottomY {
      get { return ElementConfig.DefaultPictureHeight * (1 - _yPercent); }
    }
    #endregion Props
  } //__END_CLASS__
}
