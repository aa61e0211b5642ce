/*
 * Turns decoded meter readings into labelled text, one `ValueStruct` at a time. The `getTarif…Rec`
 * helpers look at the device type and at the last byte and length of the `dif` list. From these
 * they set the record's `titleId`, `prefixNum` and `postfixNum`. `getValueStr` then builds the
 * display line from the title table, a postfix suffix, the value and the unit table.
 * `calcSummFromTarifs` runs over the whole list of such records. It rejects negative totals, and
 * for electricity meters it appends a sum of the per-tariff energy readings, logging it to
 * `logStr`.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using iptb;

namespace SollaNor
{
    public partial class Garvevia : Form
    {
        /// <summary>
        /// Starts from the flow-temperature title. Only a two-byte `dif` whose last byte is one of
        /// six values switches it to the general temperature title and sets prefix and postfix. Any
        /// other input leaves `prefixNum` and `postfixNum` as the caller passed them. The `Count ==
        /// 2` test comes first in each `&amp;&amp;`, so a shorter list is never indexed. Every
        /// helper in this group returns true.
        /// </summary>
        private bool getTarifFlowTempRec(ref List<Byte> dif, ref ValueStruct value)
        {
            value.titleId = Title_TempFlow;
            if ((dif.Count == 2)
                && ((dif[dif.Count - 1] == 0x0)
                    || (dif[dif.Count - 1] == 0x10)
                    || (dif[dif.Count - 1] == 0x20)))
            {
                value.prefixNum = 1;
                // 0x00, 0x10, 0x20 give postfix 1, 2, 3, e.g. 1 + (0x10 >> 4) = 2. Across these
                // helpers, last bytes with bit 0x40 set fall in the prefix 2 group, where 0x40,
                // 0x50, 0x60 give postfix 1, 2, 3 in the same way.
                value.postfixNum = (1 + (dif[dif.Count - 1] >> 4));
                value.titleId = Title_Temp;
            }
            else if ((dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x40)
                        || (dif[dif.Count - 1] == 0x50)
                        || (dif[dif.Count - 1] == 0x60)))
            {
                value.prefixNum = 2;
                // Masking off bits 0x40 and 0x80 leaves the postfix nibble. For example, 0x60 &
                // ~0xC0 = 0x20, 0x20 >> 4 = 2, and adding 1 gives postfix 3.
                value.postfixNum = ((dif[dif.Count - 1] &
                                    ~(Byte)(0x40 | 0x80)) >> 4) + 1;
                value.titleId = Title_Temp;
            }
            return true;
        }

        /// <summary>
        /// Recognises just two last-byte values: 0x20 gives prefix 1 and 0x40 gives prefix 2.
        /// `postfixNum` is never touched here, so `getValueStr` adds a suffix only if the caller
        /// had already set one.
        /// </summary>
        private bool getTarifTempDiffRec(ref List<Byte> dif, ref ValueStruct value)
        {
            value.titleId = Title_TempDiff;
            if ((dif.Count == 2) && (dif[dif.Count - 1] == 0x20))
            {
                value.prefixNum = 1;
            }
            else if ((dif.Count == 2) && (dif[dif.Count - 1] == 0x40))
            {
                value.prefixNum = 2;
            }
            return true;
        }

        /// <summary>
        /// The title depends on the low half of the byte: 0x00 and 0x40 give the cold-water
        /// temperature title, and 0x10 and 0x50 give the air temperature title. Bit 0x40 picks
        /// prefix 2 over prefix 1. Any other byte keeps the external-temperature title.
        /// </summary>
        private bool getTarifTempExternalRec(ref List<Byte> dif, ref ValueStruct value)
        {
            value.titleId = Title_TempExternal;
            if ((dif.Count == 2) && (dif[dif.Count - 1] == 0x0))
            {
                value.prefixNum = 1;
                value.titleId = Title_TempColWater;
            }
            else if ((dif.Count == 2) && (dif[dif.Count - 1] == 0x10))
            {
                value.prefixNum = 1;
                value.titleId = Title_TempAir;
            }
            else if ((dif.Count == 2) && (dif[dif.Count - 1] == 0x40))
            {
                value.prefixNum = 2;
                value.titleId = Title_TempColWater;
            }
            else if ((dif.Count == 2) && (dif[dif.Count - 1] == 0x50))
            {
                value.prefixNum = 2;
                value.titleId = Title_TempAir;
            }
            return true;
        }

        /// <summary>
        /// Follows the same prefix/postfix scheme as flow temperature, but the title stays the
        /// pressure title in every case.
        /// </summary>
        private bool getTarifPressureRec(ref List<Byte> dif, ref ValueStruct value)
        {
            value.titleId = Title_Pressure;
            if ((dif.Count == 2)
                && ((dif[dif.Count - 1] == 0x0)
                    || (dif[dif.Count - 1] == 0x10)
                    || (dif[dif.Count - 1] == 0x20)))
            {
                value.prefixNum = 1;
                value.postfixNum = (1 + (dif[dif.Count - 1] >> 4));
            }
            else if ((dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x40)
                        || (dif[dif.Count - 1] == 0x50)
                        || (dif[dif.Count - 1] == 0x60)))
            {
                value.prefixNum = 2;
                value.postfixNum = ((dif[dif.Count - 1] &
                                    ~(Byte)(0x40 | 0x80)) >> 4) + 1;
            }
            return true;
        }

        /// <summary>
        /// Chooses the title from the device type alone: heat meters get thermal power and all
        /// other devices get plain power. Prefix and postfix are left unchanged.
        /// </summary>
        private bool getTarifPowerRec(byte devType, ref ValueStruct value)
        {
            switch (devType)
            {
                case Dev_Teplo:
                    value.titleId = Title_TermalPower;
                    break;

                default:
                    value.titleId = Title_Power;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Defaults to the coolant flow-rate title. Only the six recognised last-byte values switch
        /// it to the volume flow-rate title and number the entry.
        /// </summary>
        private bool getTarifVolumeFlowRateRec(ref List<Byte> dif, ref ValueStruct value)
        {
            value.titleId = Title_CoolantFlowRate;
            if ((dif.Count == 2)
                && ((dif[dif.Count - 1] == 0x0)
                    || (dif[dif.Count - 1] == 0x10)
                    || (dif[dif.Count - 1] == 0x20)))
            {
                value.prefixNum = 1;
                value.postfixNum = (1 + (dif[dif.Count - 1] >> 4));
                value.titleId = Title_VolumeFlowRate;
            }
            else if ((dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x40)
                        || (dif[dif.Count - 1] == 0x50)
                        || (dif[dif.Count - 1] == 0x60)))
            {
                value.prefixNum = 2;
                value.postfixNum = ((dif[dif.Count - 1] & ~(Byte)(0x40 | 0x80)) >> 4) + 1;
                value.titleId = Title_VolumeFlowRate;
            }
            return true;
        }
        /// <summary>
        /// Sets a fixed title and inspects nothing else.
        /// </summary>
        private bool getTarifMassFlowRateRec(ref ValueStruct value)
        {
            value.titleId = Title_MassFlowRate;
            return true;
        }

        /// <summary>
        /// All four water and heat device types share the water-mass title, and every other device
        /// gets plain mass.
        /// </summary>
        private bool getTarifMassRec(byte devType, ref List<Byte> dif, ref ValueStruct value)
        {
            switch (devType)
            {
                case Dev_Teplo:
                case Dev_GorVoda:
                case Dev_Voda:
                case Dev_HolVoda:
                    value.titleId = Title_WaterMass;
                    break;

                default:
                    value.titleId = Title_Mass;
                    break;
            }
            // The 0x30 and 0x70 cases below replace the device-based title with the mass-of-demand
            // title. They set only the prefix (1 or 2), so such an entry carries no postfix
            // suffix.
            if ((dif.Count == 2)
                && ((dif[dif.Count - 1] == 0x0)
                    || (dif[dif.Count - 1] == 0x10)
                    || (dif[dif.Count - 1] == 0x20)))
            {
                value.prefixNum = 1;
                value.postfixNum = (1 + (dif[dif.Count - 1] >> 4));
            }
            else if ((dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x40)
                        || (dif[dif.Count - 1] == 0x50)
                        || (dif[dif.Count - 1] == 0x60)))
            {
                value.prefixNum = 2;
                value.postfixNum = ((dif[dif.Count - 1] & ~(Byte)(0x40 | 0x80)) >> 4) + 1;
            }
            else if ((dif.Count == 2)
                    && (dif[dif.Count - 1] == 0x30))
            {
                value.prefixNum = 1;
                value.titleId = Title_MassOfDemand;
            }
            else if ((dif.Count == 2)
                    && (dif[dif.Count - 1] == 0x70))
            {
                value.prefixNum = 2;
                value.titleId = Title_MassOfDemand;
            }
            return true;
        }

        /// <summary>
        /// Picks a volume title per device type: gas, heat (coolant volume), the three water types,
        /// or generic.
        /// </summary>
        private bool getTarifVolumeRec(byte devType, ref List<Byte> dif, ref ValueStruct value)
        {
            switch (devType)
            {
                case Dev_Gas:
                    value.titleId = Title_GasVolume;
                    break;

                case Dev_Teplo:
                    value.titleId = Title_CoolantVolume;
                    break;

                case Dev_GorVoda:
                case Dev_Voda:
                case Dev_HolVoda:
                    value.titleId = Title_WaterVolume;
                    break;

                default:
                    value.titleId = Title_Volume;
                    break;
            }
            // The 0x30 case sets the additional-input volume title and leaves both prefix and
            // postfix untouched.
            if ((dif.Count == 2) 
                && ((dif[dif.Count - 1] == 0x0)
                    || (dif[dif.Count - 1] == 0x10)
                    || (dif[dif.Count - 1] == 0x20)))
            {
                value.prefixNum = 1;
                value.postfixNum = (1 + (dif[dif.Count - 1] >> 4));
            }
            else if ((dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x40)
                        || (dif[dif.Count - 1] == 0x50)
                        || (dif[dif.Count - 1] == 0x60)))
            {
                value.prefixNum = 2;
                value.postfixNum = ((dif[dif.Count - 1] & ~(Byte)(0x40 | 0x80)) >> 4) + 1;
            }
            else if ((dif.Count == 2)
                    && (dif[dif.Count - 1] == 0x30))
            {
                value.titleId = Title_VolumeAdditionIn;
            }
            return true;
        }
        /// <summary>
        /// Takes the title from the device type first. The two blocks below then refine heat and
        /// electricity entries by their `dif` bytes.
        /// </summary>
        private bool getTarifEnergyRec(byte devType, ref List<Byte> dif, ref ValueStruct value)
        {
            switch (devType)
            {
                case Dev_Electro:
                    value.titleId = Title_ElectroEnergy;
                    break;

                case Dev_Teplo:
                    value.titleId = Title_TermalEnergy;
                    break;

                default:
                    value.titleId = Title_Energy;
                    break;
            }
            // For heat meters, only 0x00, 0x20, 0x40 and 0x60 are numbered. 0x20 and 0x60 add
            // postfix 3 under prefix 1 and 2. 0x10 and 0x50 fall through with no prefix or postfix
            // set.
            if (devType == Dev_Teplo)
            {
                if ((dif.Count == 2)
                    && (dif[dif.Count - 1] == 0x0))
                {
                    value.prefixNum = 1;
                }
                else if ((dif.Count == 2)
                        && (dif[dif.Count - 1] == 0x20))
                {
                    value.prefixNum = 1;
                    value.postfixNum = 3;
                }
                else if ((dif.Count == 2)
                        && (dif[dif.Count - 1] == 0x40))
                {
                    value.prefixNum = 2;
                }
                else if ((dif.Count == 2)
                        && (dif[dif.Count - 1] == 0x60))
                {
                    value.prefixNum = 2;
                    value.postfixNum = 3;
                }
            }

            // For electricity meters with a two-byte `dif`, 0x10, 0x20 and 0x30 carry the tariff
            // number directly in the high nibble, with no +1 offset.
            if ((devType == Dev_Electro)
                && (dif.Count == 2)
                && ((dif[dif.Count - 1] == 0x10) 
                    || (dif[dif.Count - 1] == 0x20) 
                    || (dif[dif.Count - 1] == 0x30)))
            {
                // For example, 0x30 >> 4 gives tariff 3.
                value.postfixNum = dif[dif.Count - 1] >> 4;
            }
            else if ((devType == Dev_Electro)
                    && (dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x50) 
                        || (dif[dif.Count - 1] == 0x60) 
                        || (dif[dif.Count - 1] == 0x70)))
            {
                //тариф отпущенная
                value.postfixNum = (dif[dif.Count - 1] & ~(Byte)(0x40 | 0x80)) >> 4;
                // These branches give the same tariff numbers 1 to 3, since 0x70 & ~0xC0 = 0x30
                // gives 3. Here the reverse-direction electricity title replaces the one chosen
                // from the device type.
                value.titleId = Title_ElectroEnergyRev;
            }
            else if ((devType == Dev_Electro)
                    && (dif.Count == 3)
                    && ((dif[dif.Count - 1] == 0x10) 
                        || (dif[dif.Count - 1] == 0x20) 
                        || (dif[dif.Count - 1] == 0x30)))
            {
                //суммарная отпущенная
                value.postfixNum = 3 + (dif[dif.Count - 1] >> 4);
                // A three-byte `dif` shifts the tariff range to 4 to 6, so a last byte of 0x20
                // gives 3 + 2 = 5. The title switches to the reverse-direction one only when the
                // middle byte has bit 0x40 set. Otherwise it stays the electricity title.
                if ((dif[1] & 0x40) == 0x40)
                {
                    value.titleId = Title_ElectroEnergyRev;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same tariff scheme as the electricity branch of the energy helper, but for
        /// every device type. Two bytes give tariffs 1 to 3, the 0x40 group switches to the reverse
        /// title, and three bytes give tariffs 4 to 6.
        /// </summary>
        private bool getTarifReactiveEnergyRec(ref List<Byte> dif, ref ValueStruct value)
        {
            value.titleId = Title_ReactiveEnergy;
            if ((dif.Count == 2)
                && ((dif[dif.Count - 1] == 0x10)
                    || (dif[dif.Count - 1] == 0x20)
                    || (dif[dif.Count - 1] == 0x30)))
            {
                value.postfixNum = dif[dif.Count - 1] >> 4;
                value.titleId = Title_ReactiveEnergy;
            }
            else if ((dif.Count == 2)
                    && ((dif[dif.Count - 1] == 0x50)
                        || (dif[dif.Count - 1] == 0x60)
                        || (dif[dif.Count - 1] == 0x70)))
            {
                //тариф отпущенная
                value.postfixNum = (dif[dif.Count - 1] & ~(Byte)(0x40 | 0x80)) >> 4;
                value.titleId = Title_ReactiveEnergyRev;
            }
            else if ((dif.Count == 3)
                    && ((dif[dif.Count - 1] == 0x10) 
                        || (dif[dif.Count - 1] == 0x20) 
                        || (dif[dif.Count - 1] == 0x30)))
            {
                //суммарная отпущенная
                value.postfixNum = 3 + (dif[dif.Count - 1] >> 4);
                if ((dif[1] & 0x40) == 0x40)
                {
                    value.titleId = Title_ReactiveEnergyRev;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the label as the title text plus a postfix suffix chosen by device type. It
        /// stores the trimmed label in `ValStr`, then appends ": " only when the label is
        /// non-empty, followed by the value and unit.
        /// </summary>
        private string getValueStr(byte devType, ref ValueStruct value)
        {
            string result = getTitleText(value.titleId);
            // A postfix of 0 means the entry has no number, so no suffix is added. Electricity
            // shows it as a tariff, heat as a pipeline, and other devices as "( n )".
            if (value.postfixNum > 0)
            {
                switch (devType)
                {
                    case Dev_Electro:
                        result += string.Format("(тариф {0})", value.postfixNum);
                        break;

                    case Dev_Teplo:
                        result += string.Format("(трубопровод {0})", value.postfixNum);
                        break;

                    default:
                        result += string.Format("( {0} )", value.postfixNum);
                        break;

                }
            }
            // Trimming matters when the title text is empty: a bare title with no suffix collapses
            // to "", and then no ": " separator is added.
            result = result.Trim();
            // `ValStr` receives only the label. It gets neither the value nor the unit.
            value.ValStr = result;
            if (result != string.Empty)
            {
                result += ": ";
            }
            // For example, a title text T with postfix 2 on an electricity device, value "12.5"
            // and unit code 2 gives "T(тариф 2): 12.5 кВт.час". With unit code 0 the unit text is
            // empty, and the final `Trim` drops the trailing space.
            result += value.val + " " + getEdText(value.edId);
            return result.Trim();
        }

        /// <summary>
        /// Maps a title id to its display text. Code 0 and any id not listed return an empty
        /// string, which `getValueStr` treats as having no label. The cases are not in numeric
        /// order: 17 and 19 appear out of sequence. Each id still has a single case.
        /// </summary>
        private String getTitleText(UInt16 code)
        {
            switch (code)
            {
                case 0: return "";
                case 1: return "Энергия";
                case 2: return "Электроэнергия"; //Электричество(электросчетчик)
                case 3: return "Реактивная энергия";
                case 4: return "Тепловая энергия";
                case 5: return "Объем";
                case 6: return "Масса";   // Вода (только)
                case 7: return "Время работы";
                case 8: return "Время заряда";
                case 9: return "Мощность";

                case 10: return "Объемный расход"; //"Объемный расход";
                case 11: return "Массовый расход";
                case 12: return "Разность температур"; //"Разность температур";
                case 13: return "Внешняя температура";
                case 14: return "Давление";
                case 15: return "Длительность";
                case 16: return "Средняя длительность"; //Средняя длительность
                case 18: return "Модификация устройства"; //"Модификация устройства";
                case 20: return "Версия аппаратной части";//"Версия аппаратной части";
                case 19: return "Версия программной части";//"Версия программной части";
                case 21: return "Состояние"; //"Состояние";
                case 22: return "Статус";//"Статус";
                case 23: return "Версия";//"Версия";
                case 24: return "Дата, переданная устройством";//"Дата, переданная устройством";
                case 25: return "Время, переданное устройством";//"Время, переданное устройством";
                case 26: return "Уровень заряда аккумуляторной батареи";// "Уровень заряда аккумуляторной батареи";
                case 27: return "Уровень сигнала";//Уровень сигнала
                case 17: return "Температура";// "Температура";

                case 28: return "Объем теплоносителя";//Объем теплоносителя
                case 29: return "Тепловая мощность";
                case 32: return "Расход теплоносителя";

                case 30: return "Температура на подающем трубопроводе";  //"Температура на подающем трубопроводе";
                case 31: return "Температура на обратном трубопроводе";  //"Температура на обратном трубопроводе";
                case 33: return "Масса водоразбора";
                case 34: return "Температура холодной воды";
                case 35: return "Температура горячей воды";
                case 36: return "Температура воздуха";
                case 37: return "Период нормальной работы";
                case 38: return "Период отсутствия счета";
                case 39: return "Объем воды по дополнительному входу";

                case 40: return "Реактивная энергия отпущенная";
                case 41: return "Электроэнергия отпущенная"; //Электричество (отпущенное)
                case 42: return "Тепловая энергия отпущенная";
                case 43: return "Энергия отпущенная";

                case 44: return "Объем воды";
                case 45: return "Объем газа";
                case 46: return "Масса воды";

                case 47: return "Период запуска";

                case 48: return "Неизвестное значение VIB";

                case 49: return "Firmware ver";
                case 50: return "Firmware id";

                case 51: return "Давление в подающем трубопроводе";
                case 52: return "Давление в обратном трубопроводе";
                case 53: return "Масса воды в подающем трубопроводе";
                case 54: return "Масса воды в обратном трубопроводе";

                case 55: return "Длительность импульса";
                case 56: return "Вес импульса";

                case 57: return "Номер сборки";
                case 58: return "Назначение входа";
                case 59: return "Отчетный день";
                case 60: return "Флажок аварии";

                default: return "";
            }
        }
        /// <summary>
        /// Maps a unit id to its display text. 0 and unknown ids give an empty string, so the value
        /// is shown without a unit.
        /// </summary>
        private String getEdText(UInt16 code)
        {
            switch (code)
            {
                case 0: return "";
                case 1: return "Вт.час";
                case 2: return "кВт.час";
                case 3: return "ВАР.час";
                case 4: return "кВАР.час";
                case 5: return "Дж";
                case 6: return "кДж";
                case 7: return "кал";
                case 8: return "ккал";
                case 9: return "Гкал";
                case 10: return "м.куб";
                case 11: return "л";
                case 12: return "г";
                case 13: return "кг";
                case 14: return "т";
                case 15: return "сек";
                case 16: return "мин";
                case 17: return "час";
                case 18: return "дн";
                case 19: return "мес";
                case 20: return "год";
                case 21: return "Вт";
                case 22: return "Дж/час";
                case 23: return "Мкал";
                case 24: return "Мкал/час";
                case 25: return "м.куб/час";
                case 26: return "м.куб/мин";
                case 27: return "м.куб/сек";
                case 28: return "кг/час";
                case 29: return "°С";
                case 30: return "K";
                case 31: return "°F";
                case 32: return "бар";
                case 33: return "кг/см.кв";
                case 34: return "МВт.час";
                case 35: return "МДж";
                case 36: return "ГДж";
                case 37: return "кВт";
                case 38: return "МВт";
                case 39: return "ГВт";
                case 40: return "%";
                case 41: return "дБм";
                case 42: return "ГВт.час";
                case 43: return "мсек";
                default: return "";
            }
        }
        /// <summary>
        /// Maps a device-type byte to its display name, using the `TDevTypeMessage` members, with
        /// "Неизвестно" for anything else. `DEV_WARM` and `DEV_WARM_VKT7` share the same text.
        /// </summary>
        private String getDevTypeNameText(byte code)
        {
            switch (code)
            {
                case (byte)TDevTypeMessage.DEV_OTHER: return "Другие";
                case (byte)TDevTypeMessage.DEV_E: return "Электричество (счетчик)";
                case (byte)TDevTypeMessage.DEV_G: return "Газ (счетчик)";
                case (byte)TDevTypeMessage.DEV_WARM: return "Тепло (счетчик)";
                case (byte)TDevTypeMessage.DEV_HOT_WATER: return "Горячая вода (счетчик)";
                case (byte)TDevTypeMessage.DEV_COLD_WATER: return "Вода (счетчик)";
                // A plain literal case. C# rejects duplicate case labels, so 22 cannot equal any
                // of the enum members listed here.
                case 22: return "Холодная вода (счетчик)";
                case (byte)TDevTypeMessage.DEV_P: return "Датчик давления";
                case (byte)TDevTypeMessage.DEV_IMPULSE: return "Счетчик импульсов";
                case (byte)TDevTypeMessage.DEV_WARM_VKT7: return "Тепло (счетчик)";//heat meter VKT7
                case (byte)TDevTypeMessage.DEV_E_PRIVOD: return "Электричество (привод)";
                case (byte)TDevTypeMessage.DEV_G_PRIVOD: return "Газ (привод)";
                case (byte)TDevTypeMessage.DEV_W_PRIVOD: return "Вода (привод)";
                case (byte)TDevTypeMessage.DEV_INDICATOR: return "Индикатор";
                case (byte)TDevTypeMessage.DEV_MEHAN_LOCK: return "Электронный замок";
                case (byte)TDevTypeMessage.DEV_CONCENTRATOR: return "Концентратор";
                case (byte)TDevTypeMessage.DEV_RADIOMODEM: return "Радиомодем";
                case (byte)TDevTypeMessage.DEV_CONVERTER: return "Преобразователь интерфейсов";
                default: return "Неизвестно";
            }
        }
        /// <summary>
        /// Works in three stages on the whole reading list. First it rejects negative values under
        /// energy, volume or mass titles. Then, for electricity meters only, it decides whether the
        /// list holds tariff readings and no total. If so, it appends the sum of those readings as
        /// one unnumbered electricity-energy entry. It returns a `RetCodes` value, and an empty
        /// list succeeds at once.
        /// </summary>
        private UInt16 calcSummFromTarifs(ref DeviceID dev, ref List<ValueStruct> vecVal)
        {
            int cnt = vecVal.Count;
            if (cnt == 0)
                return (UInt16)RetCodes.R_SUCCESS;

            for (int i = 0; i < cnt; i++)
            {
                // Empty values are skipped in this check and never count as negative.
                if (vecVal[i].val == string.Empty)
                    continue;
                // A value counts as negative only when its text starts with '-'. Any such value
                // under one of the listed cumulative titles fails the whole list, whatever the
                // device type.
                if (vecVal[i].val.IndexOf('-') == 0)
                    if ((vecVal[i].titleId == Title_ElectroEnergy) // Электричество(электросчетчик)
                        || (vecVal[i].titleId == Title_Energy) // Энергия
                        || (vecVal[i].titleId == Title_TermalEnergy) // Тепловая энергия
                        || (vecVal[i].titleId == Title_Volume) // Объем ,- вода (только)
                        || (vecVal[i].titleId == Title_WaterVolume) // Объем воды
                        || (vecVal[i].titleId == Title_GasVolume) // Объем газа
                        || (vecVal[i].titleId == Title_WaterMass) //Масса воды
                        || (vecVal[i].titleId == Title_Mass)) // Масса,- вода (только)
                    {
                        return (UInt16)RetCodes.R_XML_WRONG_CRITICAL_VALUE;
                    }
            }

            // The rest applies only to electricity meters. Other devices succeed after the sign
            // check.
            if (dev.Type != (byte)TDevTypeMessage.DEV_E)
                return (UInt16)RetCodes.R_SUCCESS; // устройство не Электричество(электросчетчик)

            bool isTarif = false;
            ValueStruct value = new ValueStruct();
            for (int i = 0; i < cnt; i++)
            {
                value = vecVal[i];
                if ((value.titleId == Title_ElectroEnergy) // Электричество(электросчетчик)
                    || (value.titleId == Title_Energy)) // Энергия
                {
                    // If any electricity or energy entry has postfix 0, a total is already
                    // present, and nothing is added. Since the entry appended below has postfix 0,
                    // a second call on the same list returns here and does not add the sum twice.
                    if (value.postfixNum == 0)
                        return (UInt16)RetCodes.R_SUCCESS;
                    isTarif = true;
                }
            }
            // Without at least one numbered electricity or energy entry there is nothing to sum.
            if (!isTarif)
                return (UInt16)RetCodes.R_SUCCESS;

            logStr += "   Сумма показаний по тарифам...\n";

            double sum = 0;
            UInt16 edId = 0;
            int precise = 2;
            for (int i = 0; i < cnt; i++)
            {
                value = vecVal[i];
                if ((value.titleId == Title_ElectroEnergy) // Электричество(электросчетчик)
                    || (value.titleId == Title_Energy)) // Энергия
                {
                    // The unit is taken from the first matching entry whose `edId` is non-zero.
                    // Entries before it are summed without conversion. Once the unit is set,
                    // `calcValueToEdId` is applied to each entry, and a false result fails the
                    // whole sum with `R_XML_ERROR_MEASURE_V_TARIF`.
                    if (edId == 0)
                        edId = value.edId;
                    if ((edId != 0) 
                        && !calcValueToEdId(edId, ref value))
                        return (UInt16)RetCodes.R_XML_ERROR_MEASURE_V_TARIF;
                    int newPrecise = getMaxPrecise(value.val, value.val);
                    if(newPrecise > precise)
                        precise = newPrecise;
                    double d;
                    try
                    {
                        // Values are parsed with the invariant culture, so "100.5" reads as 100.5
                        // regardless of the system locale. Text that does not parse returns the
                        // same error code as a failed unit step.
                        d = System.Convert.ToDouble(value.val, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return (UInt16)RetCodes.R_XML_ERROR_MEASURE_V_TARIF;
                    }
                    sum += d;
                }
            }
            // `value` still holds the last list entry, and only the fields set here are
            // overwritten. For tariffs "100.5" and "20.25" this gives `val` "120.75", with postfix
            // and prefix 0 and the electricity-energy title.
            value.edId = edId;
            value.postfixNum = 0;
            value.prefixNum = 0;
            value.titleId = Title_ElectroEnergy;
            value.val = sum.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The total goes to the end of the list, and its display line, built by `getValueStr`,
            // is appended to the shared `logStr`.
            vecVal.Add(value);
            logStr += "   " + getValueStr(dev.Type, ref value) + "\r\n";
            return (UInt16)RetCodes.R_SUCCESS;
        }
    }
}
