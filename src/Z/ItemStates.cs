/*
 * Enum states for an item's action, drag and touch phases.
 */
namespace Z {
    public enum ActionState { idle, inAction }

    public enum Item_Drag_State { OnOrigin, Draging, MovingBack }

    public enum Item_Touch_Events { OnTouchStart, OnTouchEnd, OnTouchEnter, OnTouchExit }
}
