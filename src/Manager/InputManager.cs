/*
 * Tracks which keys are down and decides which keys a numeric text box should accept. The single
 * instance registers itself as an application message filter when first used, so key-down and
 * key-up messages update mKeyTable before any control handles them. IsKeyPressed reads that table,
 * and IsUnsignedInput and IsFloatInput use it to reject digit keys while Shift is held.
 */
using System;
using System.Collections.Generic;

namespace TexTricot.Manager
{
    public class InputManager : System.Windows.Forms.IMessageFilter
    {
        public static InputManager Inst { get { return sInstance; } }

        private static InputManager sInstance = new InputManager();

        private InputManager()
        {            
            System.Windows.Forms.Application.AddMessageFilter(this);
        }
        
        ~InputManager()
        {
            System.Windows.Forms.Application.RemoveMessageFilter(this);
        }

        /// <summary>
        /// Holds the last known state of each key; a key never seen reads as not pressed.
        /// </summary>
        Dictionary<System.Windows.Forms.Keys, bool> mKeyTable = new Dictionary<System.Windows.Forms.Keys, bool>();

        public void Initialize()
        {
        }

        const int WM_KEYDOWN = 0x0100;
        const int WM_KEYUP = 0x0101;

        /// <summary>
        /// WParam of a key message carries the virtual key code, which matches the Keys value
        /// without modifiers.
        /// </summary>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                mKeyTable[(System.Windows.Forms.Keys)(int)m.WParam] = true;
            }
            if (m.Msg == WM_KEYUP)
            {
                mKeyTable[(System.Windows.Forms.Keys)(int)m.WParam] = false;
            }

            // Returning false lets every message go on to its control, so tracking never blocks
            // input.
            return false;
        }

        public bool IsKeyPressed(System.Windows.Forms.Keys key)
        {
            bool pressed = false;
            // Modifiers are read from the live ModifierKeys rather than the table. They must match
            // exactly, so asking for Shift while Shift and Control are both held gives false.
            if (key == System.Windows.Forms.Keys.Alt ||
                key == System.Windows.Forms.Keys.Control ||
                key == System.Windows.Forms.Keys.Shift)
            {
                return key == System.Windows.Forms.Control.ModifierKeys;
            }
            else if (mKeyTable.TryGetValue(key, out pressed))
                return pressed;

            return false;
        }

        /// <summary>
        /// Accepts digits without Shift, arrows and Backspace, so no sign or decimal point can be
        /// typed.
        /// </summary>
        public static bool IsUnsignedInput(System.Windows.Forms.Keys key)
        {
            if (IsDigit(key) && !Inst.IsKeyPressed(System.Windows.Forms.Keys.Shift))
            {
                return true;
            }                
            else if (IsArrow(key))
            {
                return true;
            }               
            else if (key == System.Windows.Forms.Keys.Back)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as IsUnsignedInput, plus the keypad and main-keyboard period keys for a decimal
        /// point.
        /// </summary>
        public static bool IsFloatInput(System.Windows.Forms.Keys key)
        {
            if (IsDigit(key) && !Inst.IsKeyPressed(System.Windows.Forms.Keys.Shift))
            {
                return true;
            }
            else if (IsArrow(key))
            {
                return true;
            }            
            else if (key == System.Windows.Forms.Keys.Decimal)
            {
                return true;
            }
            else if (key == System.Windows.Forms.Keys.OemPeriod)
            {
                return true;
            }
            else if (key == System.Windows.Forms.Keys.Back)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A box whose text is not a valid value turns red, a valid one black; returns valid.
        /// </summary>
        public static bool CheckInput(System.Windows.Forms.TextBox box, bool valid)
        {
            box.ForeColor = valid ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            return valid;
        }

        public static bool IsArrow(System.Windows.Forms.Keys key)
        {
            switch (key)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Down:
                    return true;
            }
            return false;
        }

        static bool IsDigit(System.Windows.Forms.Keys key)
        {
            // The top-row digit keys share their codes with the characters '0' to '9', so
            // Char.IsDigit catches them; keypad digits have separate codes from NumPad0 to
            // NumPad9.
            return Char.IsDigit((char)key) || ((int)System.Windows.Forms.Keys.NumPad0 <= (int)key && (int)key <= (int)System.Windows.Forms.Keys.NumPad9);
        }
    }
}
