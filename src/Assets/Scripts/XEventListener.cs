/*
 * Generic event callback type carrying an event name and an integer id.
 */
using System;
public delegate void XEventListener(String name,int id);
