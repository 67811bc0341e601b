/*
 * A callback type that takes no arguments and returns nothing, for an alert window's OK.
 */
namespace CommonUI
{
    public delegate void AlertWindowOkEvent();
}
