/*
 * Holds a layout node's position, velocity and optional fixed coordinates. It also holds the index
 * the simulation assigns, the half-sizes used by overlap removal, a weight and attached data. The
 * constructor sets both fixed coordinates to NaN, which the simulation reads as free; 0 would pin
 * the node at the origin. IsFixed is true only when both are set, though the simulation pins each
 * axis on its own.
 */
using System;
using C1.Chart;

internal class Node : NodeBase
{
    private double _x;
    private double _y;
    private double _vx;
    private double _vy;
    private double _fx;
    private double _fy;
    private double _weight;
    private int _index;
    private double _halfWidth;
    private double _halfHeight;
    private Object _data;
    public Node()
    {
        FixedX = double.NaN;
        FixedY = double.NaN;
    }
    public double X
    {
        get
        {
            return _x;
        }

        set
        {
            _x = value;
        }
    }
    public double Y
    {
        get
        {
            return _y;
        }

        set
        {
            _y = value;
        }
    }
    public double Vx
    {
        get
        {
            return _vx;
        }

        set
        {
            _vx = value;
        }
    }
    public double Vy
    {
        get
        {
            return _vy;
        }

        set
        {
            _vy = value;
        }
    }
    public virtual double FixedX
    {
        get
        {
            return _fx;
        }

        set
        {
            _fx = value;
        }
    }
    public virtual double FixedY
    {
        get
        {
            return _fy;
        }

        set
        {
            _fy = value;
        }
    }
    public double Weight
    {
        get
        {
            return _weight;
        }

        set
        {
            _weight = value;
        }
    }
    public int Index
    {
        get
        {
            return _index;
        }

        set
        {
            _index = value;
        }
    }
    public double HalfWidth
    {
        get
        {
            return _halfWidth;
        }

        set
        {
            _halfWidth = value;
        }
    }
    public double HalfHeight
    {
        get
        {
            return _halfHeight;
        }

        set
        {
            _halfHeight = value;
        }
    }
    public Object Data
    {
        get
        {
            return _data;
        }

        set
        {
            _data = value;
        }
    }
    public bool IsFixed
    {
        get
        {
            return !double.IsNaN(FixedX) && !double.IsNaN(FixedY);
        }
    }
}
