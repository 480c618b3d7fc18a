/*
 * Callback type that receives the window which is now the current state.
 */
using Doodle;
public delegate void StateChangeListener(UIWindowBase currentState);
