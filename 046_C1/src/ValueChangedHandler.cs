/*
 * Event callback with a sender and plain EventArgs.
 */
using System;

internal delegate void ValueChangedHandler(object sender, EventArgs e);
