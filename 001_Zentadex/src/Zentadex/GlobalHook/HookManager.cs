/*
 * Polls the screen position of the mouse every 100 ms and raises MouseMove with that position when
 * it differs from the last poll, so listeners learn of movement anywhere on the desktop. The timer
 * exists only while at least one handler is attached: an add that finds no timer starts one, and
 * the remove that leaves no handler disposes of it. As a Windows Forms timer, it ticks only on a
 * thread that runs a message loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentadex.GlobalHook
{
    /// <summary>
    /// Raises MouseMove when the pointer moves anywhere on the desktop. A timer watches
    /// Control.MousePosition while anyone listens; MouseMoveOK tells whether that works.
    /// </summary>
    internal static class HookManager
    {
        private static Timer timer;
        private static Point last;
        private static MouseEventHandler mouseMove;

        internal static bool MouseMoveOK { get; private set; }

        internal static event MouseEventHandler MouseMove
        {
            add
            {
                mouseMove += value;
                // Later handlers join the running timer; if starting it failed before, timer is
                // null again, so the next add tries once more.
                if (timer != null) return;
                try
                {
                    // Seeding last with the current position keeps the first tick from reporting a
                    // move that did not happen.
                    last = Control.MousePosition;
                    timer = new Timer { Interval = 100 };
                    timer.Tick += Timer_Tick;
                    timer.Start();
                    MouseMoveOK = true;
                }
                catch (Exception e)
                {
                    Logger.WriteLine("HookManager: cannot watch the mouse: " + e);
                    timer = null;
                    MouseMoveOK = false;
                }
            }
            remove
            {
                mouseMove -= value;
                if (mouseMove == null && timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private static void Timer_Tick(object sender, EventArgs e)
        {
            Point position = Control.MousePosition;
            if (position != last)
            {
                last = position;
                // The sender is null and only the position is set; button, click count and wheel
                // delta are all zero.
                mouseMove?.Invoke(null, new MouseEventArgs(MouseButtons.None, 0, position.X, position.Y, 0));
            }
        }
    }
}
