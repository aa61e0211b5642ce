/*
 * Converts meter values between energy and volume unit ids, turns structures into bytes and back,
 * computes a 16-bit checksum, packs three-letter manufacturer codes and parses BCD and hex text.
 * The journal and download handlers build a command structure, checksum it with WMB_CRC, serialize
 * it with Serialize and send it through SendCommand. They then wait on WaitNKE and read the reply
 * with ParsePacket. Class fields such as BytesWait, sendCmd, bWaitAnswer, RecInfo, RecLength,
 * writer and bEndDownload carry state through each exchange. The save handlers write the rows of
 * the device and temperature lists to semicolon-separated text files.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using iptb;
using System.Runtime.InteropServices;
using SollaNor;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        /// <summary>
        /// Converts val in place to unit edId. The outer switch selects the target unit and the
        /// inner switch selects the unit val currently has. It returns false only when val.val
        /// cannot be parsed as a double with a "." point, whatever the culture. Unit pairs not in
        /// the table, including the same unit, return true and leave val unchanged.
        /// </summary>
        private bool calcValueToEdId( ushort edId, ref ValueStruct val ) {
            double value;
            bool isChange;
            try {
                // Parsing comes before the unit switch, so an unreadable string returns false even
                // for a target id the table does not cover. A null string converts to 0 and goes
                // on through the table.
                value = System.Convert.ToDouble( val.val, System.Globalization.CultureInfo.InvariantCulture );
            }
            catch (Exception) {
                return false;
            }
            // isChange stays false unless a matching pair is found. For targets 10 and 11 an
            // unmatched source falls out of the switch with isChange false, so the method returns
            // true and leaves val untouched.
            isChange = false;
            switch (edId) {
                case 5: { //Gcal
                        switch (val.edId) {
                            // Traced example: with edId 5, val.edId 6 and val.val "2", value
                            // becomes 2000, and val ends up as "2000" with edId 5.
                            case 6: value = value * 1000.0; isChange = true; break; //Гкал -> Mкал
                            case 35: value = value * 1000.0 * 1000.0; isChange = true; break; //Гкал -> Мкал
                            case 36: value = value * 1000.0 * 1000.0 * 1000.0; isChange = true; break; //Гкал -> Ккал
                            case 1: value = value * 3600; isChange = true; break; //Гкал -> КВт.ч
                            case 2: value = value * 3600 * 1000; isChange = true; break; //Гкал -> МВт.ч
                            case 34: value = value * 3600 * 1000 * 1000; isChange = true; break; //Гкал ->  Вт.ч
                            // The multiplication runs left to right starting from the double
                            // value, so the chain of int literals is never multiplied as ints and
                            // cannot overflow.
                            case 42: value = value * 3600 * 1000 * 1000 * 1000; isChange = true; break; //Гкал -> мВт.ч
                            case 7: value = value * 4.1868; isChange = true; break; //Гкал -> ГДж
                            case 8: value = value * 4.1868 * 1000; isChange = true; break; //Гкал -> Гкдж
                            case 23: value = value * 4.1868 * 1000 * 1000; isChange = true; break; //Гкал -> МДж
                            case 9: value = value * 4.1868 * 1000 * 1000 * 1000; isChange = true; break; //Гкал -> кДж
                            default: return true;
                        }
                    } break;
                case 6: { //MGcal
                        switch (val.edId) {
                            case 5: value = value / 1000.0; isChange = true; break; //МГкал -> Гкал
                            case 35: value = value * 1000.0; isChange = true; break; //МГкал -> Мкал
                            case 36: value = value * 1000.0 * 1000.0; isChange = true; break; //МГкал -> Ккал
                            case 1: value = value * 3600.0 / 1000.0; isChange = true; break; //МГкал -> КВт.ч
                            case 2: value = value * 3600.0; isChange = true; break; //МГкал -> МВт.ч
                            case 34: value = value * 3600.0 * 1000.0; isChange = true; break; //МГкал -> Вт.ч
                            case 42: value = value * 3600.0 * 1000.0 * 1000.0; isChange = true; break; //МГкал -> мВт.ч
                            case 7: value = value * 4.1868 / 1000.0; isChange = true; break; //МГкал -> ГДж
                            case 8: value = value * 4.1868; isChange = true; break; //МГкал -> Гкдж
                            case 23: value = value * 4.1868 * 1000.0; isChange = true; break; //МГкал -> МДж
                            case 9: value = value * 4.1868 * 1000.0 * 1000.0; isChange = true; break; //МГкал -> кДж
                            default: return true;
                        }
                    } break;
                case 35: { //Mcal
                        switch (val.edId) {
                            case 5: value = value / 1000000.0; isChange = true; break; //Мкал -> Гкал
                            case 6: value = value / 1000.0; isChange = true; break; //Мкал -> Мгкал
                            case 36: value = value * 1000.0; isChange = true; break; //Мкал -> Ккал
                            case 1: value = value * 3600.0 / 1000000.0; isChange = true; break; //Мкал -> КВт.ч
                            case 2: value = value * 3600.0 / 1000.0; isChange = true; break; //Мкал -> МВт.ч
                            case 34: value = value * 3600.0; isChange = true; break; //Мкал -> Вт.ч
                            case 42: value = value * 3600.0 * 1000.0; isChange = true; break; //Мкал -> мВт.ч
                            case 7: value = value * 4.1868 / 1000000.0; isChange = true; break; //Мкал -> ГДж
                            case 8: value = value * 4.1868 / 1000.0; isChange = true; break; //Мкал -> Гкдж
                            case 23: value = value * 4.1868; isChange = true; break; //Мкал -> МДж
                            case 9: value = value * 4.1868 * 1000.0; isChange = true; break; //Мкал -> кДж
                            default: return true;
                        }
                    } break;
                case 36: { //Kcal
                        switch (val.edId) {
                            case 5: value = value / 1000000000.0; isChange = true; break; //кКал -> Гкал
                            case 6: value = value / 1000000.0; isChange = true; break; //кКал -> Мгкал
                            case 35: value = value / 1000.0; isChange = true; break; //кКал -> Мкал
                            case 1: value = value * 3600.0 / 1000000000.0; isChange = true; break; //кКал -> КВт.ч
                            case 2: value = value * 3600.0 / 1000000.0; isChange = true; break; //кКал -> МВт.ч
                            case 34: value = value * 3600.0 / 1000.0; isChange = true; break; //кКал ->  Вт.ч
                            case 42: value = value * 3600.0; isChange = true; break; //кКал -> мВт.ч
                            case 7: value = value * 4.1868 / 1000000000.0; isChange = true; break; //кКал -> ГДж
                            case 8: value = value * 4.1868 / 1000000.0; isChange = true; break; //кКал -> Гкдж
                            case 23: value = value * 4.1868 / 1000.0; isChange = true; break; //кКал -> МДж
                            case 9: value = value * 4.1868; isChange = true; break; //кКал -> кДж
                            default: return true;
                        }
                    } break;
                case 1: { //kWatthour
                        switch (val.edId) {
                            // The rows for targets 2, 34 and 42 reuse these same factors divided
                            // by 1000, 1000000 and 1000000000 respectively.
                            case 5: value = value * 0.00027778; isChange = true; break; //КВт.ч -> Гкал  Ч
                            case 6: value = value * 0.27778; isChange = true; break; //КВт. ч-> Мгкал+														
                            case 35: value = value * 277.777778; isChange = true; break; //КВт.ч -> Мкал
                            case 36: value = value * 277777.7777778; isChange = true; break; //КВт.ч -> Ккал
                            case 2: value = value * (1000); isChange = true; break; //КВт.ч -> МВт.ч
                            case 34: value = value * (1000 * 1000); isChange = true; break; //КВт.ч ->  Вт.ч
                            // The parenthesised product is the int constant 1,000,000,000, which
                            // is still within int range. One more factor of 1000 inside the
                            // parentheses would not compile as an int constant.
                            case 42: value = value * (1000 * 1000 * 1000); isChange = true; break; //КВт.ч -> мВт.ч
                            case 7: value = value * 1.163 / 1000; isChange = true; break; //КВт.ч -> ГДж
                            case 8: value = value * 1.163; isChange = true; break; //КВт.ч -> Гкдж
                            case 23: value = value * 1.163 * 1000; isChange = true; break; //КВт.ч -> МДж
                            case 9: value = value * 1.163 * 1000 * 1000; isChange = true; break; //КВт.ч -> кДж
                            default: return true;
                        }
                    } break;
                case 2: { //MkWatthour
                        switch (val.edId) {
                            // Each row here is the matching row of target 1 divided by 1000. For
                            // example, "1" from unit 6 becomes 0.27778 / 1000 = 0.00027778.
                            case 5: value = value * 0.00027778 / 1000.0; isChange = true; break; //МВт.ч -> Гкал  Ч
                            case 6: value = value * 0.27778 / 1000.0; isChange = true; break; //МВт.ч -> Мгкал+
                            case 35: value = value * 277.777778 / 1000.0; isChange = true; break; //МВт.ч -> Мкал
                            case 36: value = value * 277777.7777778 / 1000.0; isChange = true; break; //МВт.ч -> Ккал
                            case 1: value = value / 1000; isChange = true; break; //МВт.ч -> КВт.ч
                            case 34: value = value * 1000; isChange = true; break; //МВт.ч ->  Вт.ч
                            case 42: value = value * 1000 * 1000; isChange = true; break; //МВт.ч -> мВт.ч
                            case 7: value = value * 1.163 / 1000000; isChange = true; break; //МВт.ч -> ГДж
                            case 8: value = value * 1.163 / 1000; isChange = true; break; //МВт.ч -> Гкдж
                            case 23: value = value * 1.163; isChange = true; break; //МВт.ч -> МДж
                            case 9: value = value * 1.163 * 1000; isChange = true; break; //МВт.ч -> кДж
                            default: return true;
                        }
                    } break;
                case 34: { //Watthour
                        switch (val.edId) {
                            case 5: value = value * 0.00027778 / 1000000.0; isChange = true; break; //Вт.ч -> Гкал  Ч
                            case 6: value = value * 0.27778 / 1000000.0; isChange = true; break; //Вт.ч -> Мгкал+
                            case 35: value = value * 277.777778 / 1000000.0; isChange = true; break; //Вт.ч -> Мкал
                            case 36: value = value * 277777.7777778 / 1000000.0; isChange = true; break; //Вт.ч -> Ккал
                            case 1: value = value / 1000000.0; isChange = true; break; //Вт.ч -> КВт.ч
                            case 2: value = value / 1000; isChange = true; break; //Вт.ч -> МВт.ч
                            case 42: value = value * 1000; isChange = true; break; //Вт.ч -> мВт.ч
                            case 7: value = value * 1.163 / 1000000000.0; isChange = true; break; //Вт.ч -> ГДж
                            case 8: value = value * 1.163 / 1000000.0; isChange = true; break; //Вт.ч -> Гкдж
                            case 23: value = value * 1.163 / 1000.0; isChange = true; break; //Вт.ч -> МДж
                            case 9: value = value * 1.163; isChange = true; break; //Вт.ч -> кДж
                            default: return true;
                        }
                    } break;
                case 42: { //mWatthour
                        switch (val.edId) {
                            case 5: value = value * 0.00027778 / 1000000000.0; isChange = true; break; //мВт.ч -> Гкал  Ч
                            case 6: value = value * 0.27778 / 1000000000.0; isChange = true; break; //мВт.ч -> Мгкал+
                            case 35: value = value * 277.777778 / 1000000000.0; isChange = true; break; //мВт.ч -> Мкал
                            case 36: value = value * 277777.7777778 / 1000000000.0; isChange = true; break; //мВт.ч -> Ккал
                            case 1: value = value / 1000000000.0; isChange = true; break; //мВт.ч -> КВт.ч
                            case 2: value = value / 1000000.0; isChange = true; break; //мВт.ч -> МВт.ч
                            case 34: value = value / 1000.0; isChange = true; break; //мВт.ч ->  Вт.ч
                            case 7: value = value * 1.163 / 1000000000000; isChange = true; break; //мВт.ч -> ГДж
                            case 8: value = value * 1.163 / 1000000000; isChange = true; break; //мВт.ч -> Гкдж
                            case 23: value = value * 1.163 / 1000000; isChange = true; break; //мВт.ч -> МДж
                            case 9: value = value * 1.163 / 1000; isChange = true; break; //мВт.ч -> кДж
                            default: return true;
                        }
                    } break;
                case 7: { //GJ
                        switch (val.edId) {
                            // 0.239 and 859.5 are the base factors for this group of targets.
                            // Targets 8, 23 and 9 apply the same factors scaled by further powers
                            // of 1000.
                            case 5: value = value * 0.239; isChange = true; break; //ГДж -> Гкал  Ч
                            case 6: value = value * 0.239 * 1000.0; isChange = true; break; //ГДж -> Мгкал+
                            case 35: value = value * 0.239 * 1000.0 * 1000.0; isChange = true; break; //ГДж -> Мкал
                            case 36: value = value * 0.239 * 1000.0 * 1000.0 * 1000.0; isChange = true; break; //ГДж -> Ккал
                            case 1: value = value * 859.5; isChange = true; break; //ГДж -> КВт.ч
                            case 2: value = value * 859.5 * 1000; isChange = true; break; //ГДж -> МВт.ч
                            case 34: value = value * 859.5 * 1000 * 1000; isChange = true; break; //ГДж ->  Вт.ч
                            case 42: value = value * 859.5 * 1000 * 1000 * 1000; isChange = true; break; //ГДж -> мВт.ч
                            case 8: value = value * 1000.0; isChange = true; break; //ГДж -> Гкдж
                            case 23: value = value * 1000.0 * 1000.0; isChange = true; break; //ГДж -> МДж
                            case 9: value = value * 1000.0 * 1000.0 * 1000.0; isChange = true; break; //ГДж -> кДж
                            default: return true;
                        }
                    } break;
                case 8: { //G_MJ
                        switch (val.edId) {
                            case 5: value = value * 0.239 / 1000.0; isChange = true; break; //Гкдж -> Гкал  Ч
                            case 6: value = value * 0.239; isChange = true; break; //Гкдж -> Мгкал+
                            case 35: value = value * 0.239 * 1000.0; isChange = true; break; //Гкдж -> Мкал
                            case 36: value = value * 0.239 * 1000.0 * 1000.0; isChange = true; break; //Гкдж -> Ккал
                            case 1: value = value * 859.5 / 1000.0; isChange = true; break; //Гкдж -> КВт.ч
                            case 2: value = value * 859.5; isChange = true; break; //Гкдж -> МВт.ч
                            case 34: value = value * 859.5 * 1000; isChange = true; break; //Гкдж ->  Вт.ч
                            case 42: value = value * 859.5 * 1000 * 1000; isChange = true; break; //Гкдж -> мВт.ч
                            case 7: value = value / 1000.0; isChange = true; break; //Гкдж -> ГДж
                            case 23: value = value * 1000.0; isChange = true; break; //Гкдж -> МДж
                            case 9: value = value * 1000 * 1000; isChange = true; break; //Гкдж -> кДж
                            default: return true;
                        }
                    } break;
                case 23: { //MJ
                        switch (val.edId) {
                            case 5: value = value * 0.239 / 1000000.0; isChange = true; break; //МДж -> Гкал  Ч
                            case 6: value = value * 0.239 / 1000.0; isChange = true; break; //МДж -> Мгкал+
                            case 35: value = value * 0.239; isChange = true; break; //МДж -> Мкал
                            case 36: value = value * 0.239 * 1000; isChange = true; break; //МДж -> Ккал
                            case 1: value = value * 859.5 / 1000000.0; isChange = true; break; //МДж -> КВт.ч
                            case 2: value = value * 859.5 / 1000.0; isChange = true; break; //МДж -> МВт.ч
                            case 34: value = value * 859.5; isChange = true; break; //МДж ->  Вт.ч
                            case 42: value = value * 859.5 * 1000; isChange = true; break; //МДж -> мВт.ч
                            case 7: value = value / 1000000.0; isChange = true; break; //МДж -> ГДж
                            case 8: value = value / 1000.0; isChange = true; break; //МДж -> Гкдж
                            case 9: value = value * 1000.0; isChange = true; break; //МДж -> кДж
                            default: return true;
                        }
                    } break;
                case 9: { //kJ
                    switch (val.edId) {
                        case 5: value = value * 0.239 / 1000000000.0; isChange = true; break; //кДж -> Гкал  Ч
                        case 6: value = value * 0.239 / 1000000.0; isChange = true; break; //кДж -> Мгкал+
                        case 35: value = value * 0.239 / 1000.0; isChange = true; break; //кДж -> Мкал
                        case 36: value = value * 0.239; isChange = true; break; //кДж -> Ккал
                        case 1: value = value * 859.5 / 1000000000.0; isChange = true; break; //кДж -> КВт.ч
                        case 2: value = value * 859.5 / 1000000.0; isChange = true; break; //кДж -> МВт.ч
                        case 34: value = value * 859.5 / 1000.0; isChange = true; break; //кДж -> Вт.ч
                        case 42: value = value * 859.5; isChange = true; break; //кДж -> мВт.ч
                        case 7: value = value / 1000000000.0; isChange = true; break; //кДж -> ГДж
                        case 8: value = value / 1000000.0; isChange = true; break; //кДж -> Гкдж
                        case 23: value = value / 1000.0; isChange = true; break; //кДж -> МДж
                        default: return true;
                    }
                } break;
                // Cubic metres and litres convert into each other. They scale by 1000, up or
                // down.
                case 11: {
                        // The source unit is compared with the Ed_m3 constant rather than a
                        // literal id. Example: "2.5" in Ed_m3 becomes "2500" with edId 11.
                        if( val.edId == Ed_m3 ) //m3
                        {
                            value = value * 1000.0; isChange = true; //** -> *.*m3
                        }
                    } break;
                // Example: "1500" in Ed_l becomes "1.5" with edId 10. Any other source unit leaves
                // val as it is.
                case 10: {
                        if( val.edId == Ed_l ) //*.*
                        {
                            value = value / 1000.0; isChange = true; //*.* -> **
                        }
                    } break;
                // Target ids outside the table return true with val unchanged.
                default: return true;
            }
            if( isChange ) {
                // InvariantCulture writes "." as the decimal point, so the result parses again on
                // the next call. Very small results may come out in exponent form, for example
                // 0.00001 gives "1E-05".
                val.val = value.ToString( System.Globalization.CultureInfo.InvariantCulture );
                // The unit id is rewritten only together with the value, so val never carries a
                // converted number under its old unit.
                val.edId = edId;
            }
            return true;
        }

        /// <summary>
        /// Returns the larger count of characters after the first '.' in either string. For
        /// "12.345" and "7.5" it returns 3; a string without '.' or ending in '.' counts 0. A null
        /// argument throws on IndexOf.
        /// </summary>
        private int getMaxPrecise( string val1, string val2 ) {
            int idx1 = val1.IndexOf( '.' );
            int precise1 = (idx1 >= 0) ? val1.Length - idx1 - 1 : 0;
            int idx2 = val2.IndexOf( '.' );
            int precise2 = (idx2 >= 0) ? val2.Length - idx2 - 1 : 0;
            return precise1 > precise2 ? precise1 : precise2;
        }

        /// <summary>
        /// Owner-draw handler that paints each combo item's text centred both ways inside its
        /// bounds.
        /// </summary>
        private void cbxDesign_DrawItem( object sender, DrawItemEventArgs e ) {
            ComboBox combo = sender as ComboBox;
            if( combo != null ) {
                e.DrawBackground();
                // An index of -1 means there is no item to draw, so only the background is
                // painted.
                if( e.Index >= 0 ) {
                    StringFormat formatting = new StringFormat(); 
                    formatting.LineAlignment = StringAlignment.Center; 
                    formatting.Alignment = StringAlignment.Center;
                    Brush itemBrush = new SolidBrush(combo.ForeColor);
                    // DrawBackground has already painted the highlight for a selected item, so the
                    // text is switched to the system highlight-text brush to stay readable on it.
                    if( (e.State & DrawItemState.Selected) == DrawItemState.Selected )
                        itemBrush = System.Drawing.SystemBrushes.HighlightText;
                    e.Graphics.DrawString( combo.Items[e.Index].ToString(), combo.Font, itemBrush
                        , e.Bounds, formatting ); 
                }
            }
        }

        //Преобразует структуру в массив байт
        public byte[] Serialize<T>( T s ) where T : struct {
            // Marshal.SizeOf gives the unmanaged layout size of T, so the array matches the packed
            // layout that the send code and the checksum rely on, not the managed size.
            int size = Marshal.SizeOf( typeof( T ) );
            byte[] array = new byte[size];

            IntPtr ptr = Marshal.AllocHGlobal( size );
            // The bytes are copied out of the temporary unmanaged block, and the block is freed
            // before returning. The byte order is the machine's native order.
            Marshal.StructureToPtr( s, ptr, true );
            Marshal.Copy( ptr, array, 0, size );
            Marshal.FreeHGlobal( ptr );

            return array;
        }

        //Заполняет структуру. По размеру массива выделяет нужное количество памяи
        //и создает нужную структуру
        public T Deserialize<T>( byte[] array ) where T : struct {
            // The array must hold at least size bytes, otherwise Marshal.Copy throws. Bytes past
            // size are ignored.
            int size = Marshal.SizeOf( typeof( T ) );

            IntPtr ptr = Marshal.AllocHGlobal( size );
            Marshal.Copy( array, 0, ptr, size );
            T s = (T)Marshal.PtrToStructure( ptr, typeof( T ) );
            Marshal.FreeHGlobal( ptr );

            return s;
        }

        /// <summary>
        /// расчет контрольной суммы
        /// </summary>
        public unsafe ushort WMB_CRC( byte* p, long len ) {
            // MSB-first CRC-16 with initial value 0 and polynomial 0x3D65. Each byte is XORed into
            // the high 8 bits and then shifted through 8 times. p must point to at least len
            // readable bytes; for len 0 the result is 0xFFFF.
            ushort w = 0;
            ushort tmp = 0;

            for( int i = 0; i < len; i++ ) {
                w ^= (ushort)(*(p + i) << 8);
                for( int j = 0; j < 8; j++ ) {
                    tmp = (ushort)(w & 0x8000);
                    w = (ushort)(w << 1);
                    if( tmp != 0 ) {
                        w = (ushort)(w ^ 0x3D65);
                    }
                }
            }
            // The final XOR inverts every bit of the register.
            w = (ushort)(w ^ 0xFFFF);

            //需要顺转
            w = (ushort)(((w & 0xFF00) >> 8) + ((w & 0xFF) << 8));

            return w;
        }

        // Преобразуем 3буквеный Man ID , в 2х байтное число
        public ushort ManToInt( string man ) {
            // Each letter minus 64 gives 'A' = 1 through 'Z' = 26, which fits 5 bits. The three
            // letters go into bits 10-14, 5-9 and 0-4, so "ABC" gives 1024 + 64 + 3 = 0x0443. The
            // string needs at least three characters.
            ushort Kod = (ushort)((man[0] - 64) << 0x0A);
            Kod += (ushort)((man[1] - 64) << 0x05);
            Kod += (ushort)(man[2] - 64);
            return Kod;
        }

        // Перекодируем число в BCD код
        public static uint IntToBCD( uint val ) {
            // Walks all eight nibbles from the lowest up. Any nibble above 9 gets 6 added at its
            // position, which carries into the next nibble before that nibble is checked, because
            // val is updated in place. Example: 0x0C becomes 0x12.
            uint tmp = 0;
            int i = 0;
            uint stp = 6;
            for( int j = 0; j < 8; j++ ) {
                tmp = (val & (0xFu << i)) >> i;
                if( tmp > 9 )
                    val = val + stp;
                i = i + 4;
                // stp moves the added 6 up one nibble each pass: 0x6, 0x60, 0x600 and so on.
                stp = stp * 0x10;
            }
            return val;
        }

        // Парсим шестнадцатеричную строку в число
        private uint TextToHex( string txt ) {
            // HexNumber accepts no "0x" prefix. Up to eight digits parse, and "FFFFFFFF" parses as
            // -1, which the cast returns as 0xFFFFFFFF. Nine or more significant digits throw
            // OverflowException.
            return (uint)Int32.Parse( txt, System.Globalization.NumberStyles.HexNumber );
        }

        // Парсим строку в число BCD
        public static uint TextToBCD( string txt ) {
            // Places each character, starting from the rightmost, into the next higher nibble, so
            // "1234" becomes 0x1234.
            uint val = 0;
            int len = txt.Length;
            int j = 0;
            for( var i = len - 1; i >= 0; i-- ) {
                char d = txt[i];
                // A character below '0' gives a negative number, which Convert.ToUInt32 rejects
                // with OverflowException.
                uint r = Convert.ToUInt32( d - 48 );
                // uint shifts use only the low 5 bits of the count, so the ninth digit from the
                // right shifts by 32, which acts as 0, and is ORed into the lowest nibble.
                val = (val | (r << (j * 0x04)));
                j++;
            }
            return val;
        }

        //Обработка кода производителя - преобразует строку
        //с буквенным кодом в 16-битный код
        public static UInt16 StringToMan( String man ) {
            // Same packing as ManToInt, but static so it can be used without a form instance.
            // "ABC" gives 0x0443.
            UInt16 Kod = (UInt16)((man[0] - 64) << 0x0A);
            Kod += (UInt16)((man[1] - 64) << 0x05);
            Kod += (UInt16)(man[2] - 64);
            return Kod;
        }

        //Обработка кода производителя - преобразует 16-битный код
        //в строку с буквенным кодом
        public String ManToString( UInt16 man ) {
            // Reverse of StringToMan: bits 10-14, 5-9 and 0-4 each get 0x40 added to form a
            // letter, so 0x0443 gives "ABC". The two masks in the middle line together cover bits
            // 5-9. Bit 15 is ignored.
            return new string( new char[] {
            (char)(((man & 0x7C00) >> 0x0A) + 0x40),
            (char)((((man & 0x0300) >> 0x05) + ((man & 0x00E0) >> 0x05)) + 0x40), 
            (char)((man & 0x001F) + 0x40)
        } );
        }

        // Разные прочие табличные переводы
        public string ConvertTypeToString( byte type ) {
            // Device type byte to short name. Any code not listed gives "???".
            string sType = "???";
            switch( type ) {
            case 22: sType = "CWM"; break;
            case 6: sType = "WWM"; break;
            case 7: sType = "WM"; break;
            case 2: sType = "EM"; break;
            case 3: sType = "GM"; break;
            case 4: sType = "HM"; break;
            case 25: sType = "PM"; break;
            case 49: sType = "MUC"; break;
            case 54: sType = "MDM"; break;
            case 55: sType = "IC"; break;
            default: sType = "???"; break;
            }
            return sType;
        }

        // Разные прочие табличные переводы
        public static byte ConvertStringToType( string stype ) {
            // Reverse of ConvertTypeToString. Matching is exact and case-sensitive, and any other
            // string returns 0xFF.
            byte type = 0xFF;
            if( stype == "CWM" ) type = 22;
            switch( stype ) {
            case "CWM": type = 22; break;
            case "WWM": type = 6; break;
            case "WM": type = 7; break;
            case "EM": type = 2; break;
            case "GM": type = 3; break;
            case "HM": type = 4; break;
            case "PM": type = 25; break;
            case "MUC": type = 49; break;
            case "MDM": type = 54; break;
            case "IC": type = 55; break;
            }
            return type;
        }


        /// <summary>
        /// Writes tcnt tab characters through WriteLog. Zero or a negative count writes nothing.
        /// </summary>
        public void AddTab( int tcnt ) {
            for( int i = 0; i < tcnt; i++ ) WriteLog( "\t" );
        }

        public unsafe string GetIDString( byte* p ) {
            // Reads four bytes at p and prints them from p+3 down to p+0. Bytes 78 56 34 12 in
            // memory give "12345678". p must point to four readable bytes.
            return String.Format( "{0:X2}{1:X2}{2:X2}{3:X2}", *(p + 3), *(p + 2), *(p + 1), *(p + 0) );
        }

        // Можно отладоку писать сюда . полный вывод дампа команд
        private void DbWriteTime( string msg ) {
        }

        private void btnReadMode_Click( object sender, EventArgs e ) {
            if( !CheckComOpen() ) return;
            // The reply is read only when the send succeeds.
            if( SendCommand( UdCmd.UD_ROMODE ) ) {
                if( ParsePacket() ) {
                    // Flags is read after ParsePacket succeeds. 0 checks the receive option and 1
                    // the listen option; any other value unchecks both.
                    rbtReceive.Checked = (Flags == 0) ? true : false;
                    rbtListen.Checked = (Flags == 1) ? true : false;
                }
            }
        }

        private void btnWriteMode_Click( object sender, EventArgs e ) {
            if( !CheckComOpen() ) return;
            WriteMode();
        }

        private void btnClearJournal_Click( object sender, EventArgs e ) {
            if( !CheckComOpen() ) return;
            DialogResult result1 = MessageBox.Show( "Вы действительно хотите удалить все данные из журнала?",
                "Подтверждение удаления данных",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question );
            // Only a Yes answer goes on to send the clear command.
            if( result1 == DialogResult.No ) return;

            ClearJournal();
        }

        private unsafe void ClearJournal() {
            CmdOne Msg;
            Msg = new CmdOne();
            CmdHead Head;
            Head = new CmdHead();
            // BytesWait and sendCmd are assigned before the send, so they already hold this
            // command's values for the whole exchange.
            BytesWait = sizeof( SndAck );	// отвечает только ACK
            Msg.Head = SetCommonField( Head, sizeof( CmdOne ) - 7 ); //Размер пакета -7 -(2+1+1+2+д)
            Msg.Cmd = (ushort)UdCmd.UD_CJOURNAL; //Новый код очистки журнала
            sendCmd = UdCmd.UD_CJOURNAL;
            Msg.DIFS = DIF_VAR;
            Msg.VIFS = 0x7C;
            // The checksum covers the six bytes starting at Msg.Cmd, so the fields covered must be
            // filled in before this line.
            Msg.CRC_B2 = WMB_CRC( (byte*)&Msg.Cmd, 0x06 );

            // The wait handle is reset before sending, so a signal left over from an earlier reply
            // cannot end the wait at once.
            WaitNKE.Reset();
            sndmsg = Serialize<CmdOne>( Msg );
            SendCommand( sndmsg, 0, sizeof( CmdOne ) );

            bWaitAnswer = true;
            // bWaitAnswer is true only for the time spent waiting, which lasts up to DelayAnswer.
            bool waitAW = WaitNKE.WaitOne( DelayAnswer );
            bWaitAnswer = false;
            if( waitAW ) {
                // The parse result is not used here.
                if( ParsePacket() ) { }
            }
            else {
                // On timeout only the status text changes; nothing is retried.
                TslResult.Text = WaitErr;
            }
        }

        private void btnDownLoad_Click( object sender, EventArgs e ) {
            if( !CheckComOpen() ) return;

            // The default file extension follows the mode: "rss" when listen is checked, otherwise
            // "dat". The base name is "G" plus the ConfBox text.
            string ext = (rbtListen.Checked) ? "rss" : "dat";
            saveFileDialog1.FileName = String.Format( "G{0}.{1}", ConfBox.Text, ext );
            DialogResult res = saveFileDialog1.ShowDialog();
            if( res != DialogResult.OK )
                return;

            //Начинаем перепись данных
            string fileName = saveFileDialog1.FileName;
            TslResult.Text = String.Empty;
            TslResult.Invalidate();
            // FileMode.Create truncates an existing file. writer is a class field that stays open
            // for the whole download and is closed after the loop.
            writer = new BinaryWriter( File.Open( fileName, FileMode.Create ) );

            bEndDownload = false;
            btnAbortDownLoad.Enabled = true;
            // Download sets bEndDownload on a normal finish, on a timeout and on an abort. After
            // five failed parses it returns with the flag still false, so this loop starts a new
            // Download from the first request.
            while( !bEndDownload ) {

                Download();
            }
            btnAbortDownLoad.Enabled = false;
            writer.Close();
            writer.Dispose();
            TslResult.Invalidate();
        }


        private unsafe void Download() {
            uint curPos = 0;

            // 0xFFFFFFFF marks the first request of a download. The port switching below applies
            // only while RecInfo still holds this value.
            RecInfo = 0xFFFFFFFF;

            CmdVal1 Msg;
            Msg = new CmdVal1();
            CmdHead Head;
            Head = new CmdHead();

            while( true ) {
                BytesWait = sizeof( StringAck );
                Msg.Head = SetCommonField( Head, sizeof( CmdVal1 ) - 7 ); //Размер пакета -7 -(2+1+1+2+д)
                Msg.Cmd = (ushort)UdCmd.UD_TVAL;
                sendCmd = UdCmd.UD_TVAL;

                Msg.DIFS = DIF_VAR;
                Msg.VIFS = 0x7C;
                Msg.RecInfo = RecInfo;
                // The checksum covers the eight bytes starting at Msg.Cmd, which include RecInfo.
                // It is recomputed for each record because RecInfo changes.
                Msg.CRC_B2 = WMB_CRC( (byte*)&Msg.Cmd, 0x08 );
                // One counter covers both timeouts and failed parses, so five failures of either
                // kind, in any mix, end the attempts for this record.
                int retrans = 5;
                while( true ) {
                    // On every attempt of the first request over the external radio link, the port
                    // is put back on the default settings before sending.
                    if( RecInfo == 0xFFFFFFFF )
                    {
                        if( chbComport.Checked == true && rbtExRf.Checked == true )
                            SetComDefault();
                    }
                    // Pumping window messages here lets the abort button's click run during the
                    // download. Any exception from it is swallowed so the loop carries on.
                    try { Application.DoEvents(); }
                    catch( Exception ) { }
                    // The abort flag is checked only here, once per attempt, so an abort takes
                    // effect after the current wait of up to 2000 ms ends.
                    if( bEndDownload ) {
                        SetComDefault();
                        TslResult.Text = "Выгрузка прервана";
                        TslResult.Invalidate();
                        return;
                    }

                    // The wait flag is raised and the handle reset before the send, so a reply
                    // arriving straight after the send is not missed.
                    bWaitAnswer = true;
                    WaitNKE.Reset();
                    byte[] msgBytes = Serialize<CmdVal1>( Msg );
                    SendCommand( msgBytes, 0, sizeof( CmdVal1 ) );
                    if( RecInfo == 0xFFFFFFFF )
                    {
                        if( chbComport.Checked == true && rbtExRf.Checked == true ) {
                            // For the first request over the external radio link, the port is
                            // switched to SetComChannel only after a 300 ms pause that follows sending
                            // on the default settings.
                            System.Threading.Thread.Sleep( 300 );
                            SetComChannel();
                        }
                    }

                    TslResult.Text = String.Format( "{0:X8}", RecInfo );
                    TslResult.Invalidate();
                    // Each attempt waits up to 2000 ms, independent of DelayAnswer.
                    bool waitAW = WaitNKE.WaitOne( 2000 );
                    bWaitAnswer = false;
                    // A timeout counts against retrans and resends the same message. The fifth
                    // timeout ends the download for good and sets bEndDownload.
                    if(!waitAW) {
                        retrans--;
                        if( retrans == 0 ) {
                            TslResult.Text = WaitErr;
                            bEndDownload = true;
                            SetComDefault();
                            return;
                        }
                        continue;
                    }
                    // waitAW is reused to hold the parse result. A good parse leaves the retry
                    // loop.
                    waitAW = ParsePacket();
                    if( waitAW )
                        break;
                    // A failed parse also counts against retrans, but the exit below leaves
                    // bEndDownload unchanged.
                    retrans--;
                    if( retrans == 0 ) {
                        SetComDefault();
                        return;
                    }
                }
                // In "all" mode the address of the next record is tracked locally and rounded up
                // to a 64-byte boundary, and the next request goes there. For example, with
                // RecLength 100 and curPos 0, the next curPos is 100 + (64 - 36) = 128.
                if( rbtAll.Checked ) {
                    curPos += RecLength;
                    if( (RecLength % 64) != 0 )
                        curPos += 64 - RecLength % 64;
                    RecInfo = curPos;                    //Начинаем следующую запись
                }
                // 0x400000 is the end of the address range read in "all" mode, so reaching it
                // stops the loop.
                if( curPos >= 0x400000 )
                    bEndDownload = true; //Чип заполнен - все прочитано
                // Another record is requested while RecInfo holds a real address and no stop was
                // set. Outside "all" mode this method does not change RecInfo after a parse, so
                // the loop goes on only if RecInfo has changed elsewhere.
                if( RecInfo != 0xFFFFFFFF && !bEndDownload )
                    continue;

                break;
            }
            // The text reports a finished download when no stop was set, or when the address limit
            // was reached. Any other case is reported as interrupted.
            TslResult.Text = ((!bEndDownload || curPos >= 0x400000) ? "Выгрузка закончена" : "Выгрузка прервана");
            bEndDownload = true;
            // Every exit path from Download puts the port back on the default settings.
            SetComDefault();
        }


        private void btnAbortDownLoad_Click( object sender, EventArgs e ) {
            // Only sets the flag. Download notices it at its next check, which the DoEvents call
            // inside its loop makes possible while it runs.
            bEndDownload = true;
        }


        private void btnSaveList_Click( object sender, EventArgs e ) {
            // An empty list shows a warning and creates no file.
            if( DevView.Items.Count == 0 ) {
                MessageBox.Show( "В списке нет устройств", "Список пуст", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            saveFileDialog1.FileName = String.Format( "G{0}.csv", ConfBox.Text );
            DialogResult res = saveFileDialog1.ShowDialog();
            if( res != DialogResult.OK )
                return;

            //Начинаем перепись данных
            string fileName = saveFileDialog1.FileName;

            string decLine = "";
            string idsLine = "";
            string typLine = "";
            string manLine = "";
            string verLine = "";

            // The old file is deleted first because CreateNew below throws if the file exists. If
            // the delete fails, the error is shown and nothing is written.
            if( File.Exists( fileName ) ) {
                try {
                    File.Delete( fileName );
                }
                catch( Exception exp ) {
                    MessageBox.Show( exp.Message, String.Format( "Ошибка удаления файла: {0}", fileName ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    return;
                }
            }

            using( System.IO.FileStream fs = new System.IO.FileStream( fileName, System.IO.FileMode.CreateNew ) ) {
                for( int i = 0; i < DevView.Items.Count; i++ ) {
                    ListViewItem item = DevView.Items[i];
                    // Column 0 is skipped. Each row must have at least five subitems, otherwise
                    // indexing throws.
                    idsLine = item.SubItems[1].Text;
                    typLine = item.SubItems[2].Text;
                    manLine = item.SubItems[3].Text;
                    verLine = item.SubItems[4].Text;
                    decLine = String.Format( "{0};{1};{2};{3}\r\n", idsLine, typLine, manLine, verLine );
                    // Lines are encoded with Encoding.Default, separated by ';', and end with
                    // CRLF. No header line is written.
                    byte[] array = System.Text.Encoding.Default.GetBytes(decLine);
                    fs.Write( array, 0, array.Length );
                }

                fs.Close();
            }
        }

        private void btnSaveTemp_Click( object sender, EventArgs e ) {
            if( TempView.Items.Count == 0 ) {
                MessageBox.Show( "В списке нет устройств", "Список пуст", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            saveFileDialog1.FileName = String.Format( "T{0}.csv", ConfBox.Text );
            DialogResult res = saveFileDialog1.ShowDialog();
            if( res != DialogResult.OK )
                return;

            //Начинаем перепись данных
            string fileName = saveFileDialog1.FileName;

            string decLine = "";
            string tsLine = "";
            string trLine = "";
            string tmLine = "";
            string tfLine = "";

            // An existing file is appended to rather than replaced, so each save adds a new block
            // to it.
            bool isAppend = File.Exists( fileName );
            using( System.IO.FileStream fs = new System.IO.FileStream( fileName, isAppend ? System.IO.FileMode.Append : System.IO.FileMode.CreateNew ) ) {
                // Each block begins with two blank lines and a timestamp. In a custom format "/"
                // is replaced by the current culture's date separator, and "yyy" prints at least
                // three year digits. Two spaces separate the date and the time.
                decLine = String.Format("\r\n\r\n{0:dd/MM/yyy  HH:mm:ss}\r\n", DateTime.Now);
                byte[] array = System.Text.Encoding.Default.GetBytes(decLine);
                fs.Write( array, 0, array.Length );

                for( int i = 0; i < TempView.Items.Count; i++ ) {
                    ListViewItem item = TempView.Items[i];
                    // Unlike the device list, column 0 is kept here, so each line holds five
                    // fields.
                    decLine = item.SubItems[0].Text;
                    tsLine = item.SubItems[1].Text;
                    trLine = item.SubItems[2].Text;
                    tmLine = item.SubItems[3].Text;
                    tfLine = item.SubItems[4].Text;

                    decLine = String.Format( "{0};{1};{2};{3};{4}\r\n", decLine, tsLine, trLine, tmLine, tfLine );
                    array = System.Text.Encoding.Default.GetBytes( decLine );
                    fs.Write( array, 0, array.Length );
                }
                fs.Close();
            }

            // The list is cleared only when the port check passes; otherwise the rows stay after
            // the file is written.
            if( !CheckComOpen() ) return;
            ClearTempList();
        }
    }

}
