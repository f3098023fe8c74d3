/*
 * Bundles a Piccolo node, a RotationState and an angle into one record. Each value is set at
 * construction and can be replaced later through its property.
 */
using UMD.HCIL.Piccolo;
using UMD.HCIL.Piccolo.Nodes;
using UMD.HCIL.Piccolo.Util;

namespace Elm.Piccolo
{
    public class RotationHandlerArgs
    {
        PNode _node;
        RotationState _state;
        float _angle;

        public RotationHandlerArgs(PNode node, RotationState state, float angle)
        {
            _node = node;
            _state = state;
            _angle = angle;
        }

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public PNode Node
        {
            get { return _node; }
            set { _node = value; }
        }

        public RotationState State
        {
            get { return _state; }
            set { _state = value; }
        }
    }
}
