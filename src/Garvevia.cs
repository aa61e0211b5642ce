/*
 * Declares the constants and fields of the Garvevia Windows Forms window in namespace SollaNor.
 * The constants form five code tables, each under its own name prefix: DIF_ for the data-field
 * coding of meter records, Dev_ for device-kind codes, Err_ for result codes, Ed_ for units and
 * Title_ for the names of measured quantities. After the tables come fields for serial, TCP and
 * raw-socket traffic, a Parser with a Thread, a file writer, decoded values and the pending
 * command, followed by the controls of a tabbed interface. All of these are instance fields of one
 * form, so they are shared by every method of the class and live as long as the form object.
 */
namespace SollaNor {
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Garvevia : Form {
        /// <summary>
        /// The sixteen DIF_ codes run from 0 to 15 without gaps, so each fits in four bits. Their
        /// names follow the data-field coding of the M-Bus data information field, where the low
        /// nibble of the DIF byte selects the size and format. For example, 0x04 &amp; 0x0F gives
        /// 4, which equals DIF_INT_32, a four-byte integer. These constants are int, so the result
        /// of the &amp; operator, already an int, compares with them without a cast.
        /// </summary>
        private const int DIF_NO_DATA = 0;
        private const int DIF_INT_8 = 1;
        private const int DIF_INT_16 = 2;
        private const int DIF_INT_24 = 3;
        private const int DIF_INT_32 = 4;
        /// <summary>
        /// In M-Bus coding, 5 is a four-byte IEEE 754 single, the same size and format as the float
        /// field FloatValue further down. It is the only real-number code among the sixteen.
        /// </summary>
        private const int DIF_REAL_32 = 5;
        /// <summary>
        /// Codes 6 and 7 are six- and eight-byte integers. A 48-bit value does not fit a uint,
        /// which tops out at 4294967295, so it needs a 64-bit holder such as the ulong ResValue.
        /// </summary>
        private const int DIF_INT_48 = 6;
        private const int DIF_INT_64 = 7;
        /// <summary>
        /// In M-Bus coding, 8 carries no value bytes. It marks a selection for readout, so unlike
        /// its neighbours it is not a size.
        /// </summary>
        private const int DIF_READOUT = 8;
        /// <summary>
        /// The BCD codes count decimal digits, two per byte: 9 is one byte, 10 is two, 11 is three,
        /// 12 is four and 14 is six bytes. M-Bus sends BCD least significant byte first, so the
        /// four bytes 78 56 34 12 under DIF_BCD_8 read as 12345678.
        /// </summary>
        private const int DIF_BCD_2 = 9;
        private const int DIF_BCD_4 = 10;
        private const int DIF_BCD_6 = 11;
        private const int DIF_BCD_8 = 12;
        /// <summary>
        /// 13 has no fixed length. Under M-Bus coding the length comes from a separate length byte,
        /// so the size of the value cannot be taken from this code alone.
        /// </summary>
        private const int DIF_VAR = 13;
        private const int DIF_BCD_12 = 14;
        /// <summary>
        /// In M-Bus coding, 15 marks special functions rather than a numeric value.
        /// </summary>
        private const int DIF_SPECIAL = 15;
        /// <summary>
        /// Dev_ codes are byte constants, so each fits in one byte. The values are sparse (0, 2, 3,
        /// 4, 6, 7, 12, 22, 24, 25, 32, 33, 34, 37, 38, 49, 54, 55) and no two names share one. The
        /// public Device field is ushort, so comparing it with one of these codes widens the byte
        /// implicitly.
        /// </summary>
        private const byte Dev_Other = 0;
        private const byte Dev_Electro = 2;
        private const byte Dev_Gas = 3;
        private const byte Dev_Teplo = 4;
        private const byte Dev_GorVoda = 6;
        private const byte Dev_Voda = 7;
        private const byte Dev_HolVoda = 22;
        private const byte Dev_Pressure_Sensor = 24;
        private const byte Dev_Impulse_Counter = 25;
        private const byte Dev_Electro_Privod = 32;
        private const byte Dev_Gas_Privod = 33;
        private const byte Dev_Voda_Privod = 34;
        private const byte Dev_Indicator = 37;
        private const byte Dev_Zamok = 38;
        private const byte Dev_MUC = 49;
        private const byte Dev_RadioModem = 54;
        private const byte Dev_Convertor = 55;
        /// <summary>
        /// Dev_Teplo1 is declared last, but its value 12 falls between Dev_Voda (7) and Dev_HolVoda
        /// (22). The declaration order of this table is therefore not its numeric order.
        /// </summary>
        private const byte Dev_Teplo1 = 12;
        /// <summary>
        /// Err_ codes are ushort result values, with Err_OK = 0 for no error. They rise strictly in
        /// declaration order and each value belongs to one name only. The sequence skips 119-125,
        /// 141-142, 151-153, 190-191, 193-202 and 205, so the code one below a defined code is not
        /// always defined itself. A ushort leaves room up to 65535 for codes after 294.
        /// </summary>
        private const ushort Err_OK = 0;
        private const ushort Err_Unknown_CMD = 1;
        private const ushort Err_CMD_Not_Found = 2;
        private const ushort Err_Params_Not_Found = 3;
        private const ushort Err_Param_Date_Not_Found = 4;
        private const ushort Err_Param_Time_Not_Found = 5;
        private const ushort Err_Param_Dev_Not_Found = 6;
        private const ushort Err_Param_HardVer_Not_Found = 7;
        private const ushort Err_Param_SoftVer_Not_Found = 8;
        private const ushort Err_Param_Status_Not_Found = 9;
        private const ushort Err_Param_WMBMan_Not_Found = 10;
        private const ushort Err_Param_WMBId_Not_Found = 11;
        private const ushort Err_Param_WMBDev_Not_Found = 12;
        private const ushort Err_Param_WMBVer_Not_Found = 13;
        private const ushort Err_Param_WMBMan_Format = 14;
        private const ushort Err_Param_WMBId_Format = 15;
        private const ushort Err_Param_WMBDev_Format = 16;
        private const ushort Err_Param_WMBVer_Format = 17;
        /// <summary>
        /// Err_Values_And_Flags_Is_Empty (18), Err_Values_Is_Empty (32) and Err_Flags_Is_Empty (34)
        /// are three distinct codes, so a test for one of them does not catch the other two.
        /// </summary>
        private const ushort Err_Values_And_Flags_Is_Empty = 18;
        /// <summary>
        /// Codes 19 to 24 are named for server and database connection and settings-table failures.
        /// They are kept apart from the per-table query codes that follow from 26 onward.
        /// </summary>
        private const ushort Err_Server_Connect = 19;
        private const ushort Err_DataBase_Connect = 20;
        private const ushort Err_Server_CodePage = 21;
        private const ushort Err_DataBase_Connect_Not_Found = 22;
        private const ushort Err_Init_Settings_Table = 23;
        private const ushort Err_Read_Settings_Table = 24;
        private const ushort Err_GET_Query_Disable = 25;
        private const ushort Err_Device_Table_Query = 26;
        private const ushort Err_Device_Not_Exist = 27;
        private const ushort Err_Record_Exist = 28;
        private const ushort Err_Add_Archive_Record = 29;
        private const ushort Err_Archive_Table_Query = 30;
        private const ushort Err_Get_Archive_Table_Id = 31;
        private const ushort Err_Values_Is_Empty = 32;
        private const ushort Err_Save_Values = 33;
        private const ushort Err_Flags_Is_Empty = 34;
        private const ushort Err_Save_Flags = 35;
        private const ushort Err_Save_ArcId_In_DevTable = 36;
        private const ushort Err_Load_SQL_Script_File = 37;
        private const ushort Err_SQL_Script = 38;
        private const ushort Err_Delete_Tables_From_DB = 39;
        private const ushort Err_Region_Table_Query = 40;
        private const ushort Err_Param_SortCol = 41;
        private const ushort Err_Param_SortType = 42;
        private const ushort Err_Param_RowCount_Format = 43;
        private const ushort Err_Param_StartRowNum_Format = 44;
        private const ushort Err_Param_RowCount = 45;
        private const ushort Err_Param_StartRowNum = 46;
        private const ushort Err_Rayon_Table_Query = 47;
        private const ushort Err_City_Table_Query = 48;
        private const ushort Err_Punkt_Table_Query = 49;
        private const ushort Err_Street_Table_Query = 50;
        private const ushort Err_House_Table_Query = 51;
        private const ushort Err_Param_SocrId_Format = 52;
        private const ushort Err_Param_SocrIdMin_Format = 53;
        private const ushort Err_Param_SocrIdMax_Format = 54;
        private const ushort Err_Param_SocrLevel_Format = 55;
        private const ushort Err_Socr_Table_Query = 56;
        private const ushort Err_Param_IndexId_Format = 57;
        private const ushort Err_Index_Table_Query = 58;
        private const ushort Err_Param_AddressId_Format = 59;
        private const ushort Err_Address_Table_Query = 60;
        private const ushort Err_Temp_File_Create = 61;
        private const ushort Err_Param_RegionCode_Not_Found = 62;
        private const ushort Err_Param_RayonCode_Not_Found = 63;
        private const ushort Err_Param_CityCode_Not_Found = 64;
        private const ushort Err_Param_PunktCode_Not_Found = 65;
        private const ushort Err_Param_StreetCode_Not_Found = 66;
        private const ushort Err_Param_RegionCode_Format = 67;
        private const ushort Err_Param_RayonCode_Format = 68;
        private const ushort Err_Param_CityCode_Format = 69;
        private const ushort Err_Param_PunktCode_Format = 70;
        private const ushort Err_Param_StreetCode_Format = 71;
        /// <summary>
        /// Err_Param_SocrId_Format (52) and Err_Param_SocrId_Format_2 (72) have names that differ
        /// only in the suffix. They are still different numbers, so a comparison against one never
        /// matches the other.
        /// </summary>
        private const ushort Err_Param_SocrId_Format_2 = 72;
        private const ushort Err_Param_Index_Format = 73;
        private const ushort Err_Address_Table_Record_Exist = 74;
        private const ushort Err_Address_Table_Insert = 75;
        private const ushort Err_Param_AddressId_Not_Found = 76;
        /// <summary>
        /// Err_Pole_ codes (77, 128 and 237 onward) form a separate family from the Err_Param_
        /// codes, even where the rest of the name matches. For example, Err_Pole_ObjType_Format is
        /// 237 and Err_Param_ObjType_Format is 220.
        /// </summary>
        private const ushort Err_Pole_AddressId_Format = 77;
        private const ushort Err_Address_Use_Id_Device_Table = 78;
        private const ushort Err_Address_Use_Id_Abonent_Table = 79;
        private const ushort Err_Query_To_DataBase = 80;
        private const ushort Err_Query_Result_Not_Correct = 81;
        private const ushort Err_Param_AbonentTypeId_Format = 82;
        private const ushort Err_Query_To_AbonentType_Table = 83;
        private const ushort Err_Param_DevType_Format = 84;
        private const ushort Err_Query_To_DevType_Table = 85;
        private const ushort Err_Param_ArcType_Format = 86;
        private const ushort Err_Query_To_ArcType_Table = 87;
        private const ushort Err_Param_AccountId_Format = 88;
        private const ushort Err_Query_To_Account_Table = 89;
        private const ushort Err_DeviceId_Format = 90;
        private const ushort Err_IdentNum_Format = 91;
        private const ushort Err_Ver_Format = 92;
        private const ushort Err_InstallDate_Format = 93;
        private const ushort Err_InstallDateMin_Format = 94;
        private const ushort Err_InstallDateMax_Format = 95;
        private const ushort Err_LastPovDate_Format = 96;
        private const ushort Err_LastPovDateMin_Format = 97;
        private const ushort Err_LastPovDateMax_Format = 98;
        private const ushort Err_Param_ManId_Not_Found = 99;
        private const ushort Err_Param_IdentNum_Not_Found = 100;
        private const ushort Err_Param_DevType_Not_Found = 101;
        private const ushort Err_Param_Ver_Not_Found = 102;
        private const ushort Err_Param_ManId_Format = 103;
        private const ushort Err_Query = 104;
        private const ushort Err_Values_Table_Query = 105;
        private const ushort Err_Errors_Table_Query = 106;
        private const ushort Err_Device_Table_Rec_Exist = 107;
        private const ushort Err_Param_PovInterval_Format = 108;
        private const ushort Err_Add_Device_Table_Rec = 109;
        private const ushort Err_Param_DevId_Not_Found = 110;
        private const ushort Err_Device_Use_In_Values_Table = 111;
        private const ushort Err_Address_Not_Found = 112;
        private const ushort Err_Param_ArcDate_Format = 113;
        private const ushort Err_Param_ArcDateMin_Format = 114;
        private const ushort Err_Param_ArcDateMax_Format = 115;
        private const ushort Err_Param_AbonentId_Format = 116;
        private const ushort Err_Abonent_Table_Query = 117;
        private const ushort Err_Function_Disable = 118;
        /// <summary>
        /// The first code after the 119-125 gap is 126, so the codes from here on no longer equal
        /// their position in the list.
        /// </summary>
        private const ushort Err_Param_TimeShift_Not_Found = 126;
        private const ushort Err_Param_TimeShift_Format = 127;
        private const ushort Err_Pole_ObjectId_Format = 128;
        private const ushort Err_JSON_AnswerType = 129;
        private const ushort Err_Only_HTTPS_Query_Enabled = 130;
        private const ushort Err_JSON_Format = 131;
        private const ushort Err_SQL_Query = 132;
        private const ushort Err_Query_Time_Out = 133;
        private const ushort Err_Data_Decrypt = 134;
        private const ushort Err_Decrypt_Format = 135;
        private const ushort Err_Param_AuthData_Not_Found = 136;
        private const ushort Err_Param_AuthData_Format = 137;
        private const ushort Err_User_Table_Query = 138;
        private const ushort Err_Login_Password = 139;
        private const ushort Err_User_Disable = 140;
        private const ushort Err_CMD_Not_Access = 143;
        private const ushort Err_Abonent_Not_Found = 144;
        private const ushort Err_Param_ObjectId_Not_Found = 145;
        private const ushort Err_Param_ObjectId_Format = 146;
        private const ushort Err_Param_UserAuth_Format = 147;
        private const ushort Err_Insert_UserTable = 148;
        private const ushort Err_Param_UserId_NotFound = 149;
        private const ushort Err_Edit_UserTable = 150;
        private const ushort Err_Login_Busy = 154;
        private const ushort Err_LastId_Query = 155;
        private const ushort Err_Param_Data_Not_Found = 156;
        private const ushort Err_Param_Data_Format = 157;
        private const ushort Err_DateTime_Format = 158;
        private const ushort Err_Param_Dev_Format = 159;
        private const ushort Err_Param_Status_Format = 160;
        private const ushort Err_Param_Data_Length = 161;
        /// <summary>
        /// Codes 162 to 167, 178 to 181, 185 and 186 are named for problems in checking and
        /// decoding data: CRC, DIF and VIF values, end of data, value, packet length, flags, DIFE
        /// and VIFE counts, numeric format, data packet length and type size. They use the same
        /// DIF/VIF terms as the DIF_ table above.
        /// </summary>
        private const ushort Err_CRC = 162;
        private const ushort Err_DIF_Value = 163;
        private const ushort Err_VIF_Value = 164;
        private const ushort Err_Data_End = 165;
        private const ushort Err_Value = 166;
        private const ushort Err_Pak_Length = 167;
        private const ushort Err_File_Not_Exists = 168;
        private const ushort Err_File_Not_Open = 169;
        private const ushort Err_Query_Method = 170;
        private const ushort Err_Content_Length = 171;
        private const ushort Err_Content_And_Data_Length = 172;
        private const ushort Err_Content_Type = 173;
        private const ushort Err_Boundary_Not_Found = 174;
        private const ushort Err_Read_Content = 175;
        private const ushort Err_Content_Format = 176;
        private const ushort Err_Param_Int_Format = 177;
        private const ushort Err_Flags = 178;
        private const ushort Err_DIFE_Count = 179;
        private const ushort Err_VIFE_Count = 180;
        private const ushort Err_Numeric_Data_Format = 181;
        private const ushort Err_DateTime_Not_Found = 182;
        private const ushort Err_Unknown_Param = 183;
        private const ushort Err_Unknown_Type = 184;
        private const ushort Err_DataPak_Length = 185;
        private const ushort Err_Type_Size = 186;
        private const ushort Err_Parameters_Count = 187;
        private const ushort Err_Save_Event = 188;
        private const ushort Err_Event_Exist = 189;
        /// <summary>
        /// Err_DateTime (192), Err_DateTime_Format (158) and Err_DateTime_Not_Found (182) are three
        /// separate codes despite their shared stem.
        /// </summary>
        private const ushort Err_DateTime = 192;
        private const ushort Err_Rec_Exist_In_DB = 203;
        private const ushort Err_Rec_Is_Busy = 204;
        private const ushort Err_Read_Query_Result = 206;
        private const ushort Err_Write_Response = 207;
        private const ushort Err_Read_HTTP = 208;
        private const ushort Err_Params_Not_Exists = 209;
        private const ushort Err_Get_UserId = 210;
        private const ushort Err_Unknown_UserType = 211;
        private const ushort Err_User_Not_Activate = 212;
        private const ushort Err_User_AccessTime = 213;
        private const ushort Err_User_PasswordTime = 214;
        private const ushort Err_Param_Year_Format = 215;
        private const ushort Err_Param_Id_Format = 216;
        private const ushort Err_Address_Other_Company = 217;
        private const ushort Err_Param_Password_Not_Found = 218;
        private const ushort Err_Param_ObjType_Not_Found = 219;
        private const ushort Err_Param_ObjType_Format = 220;
        private const ushort Err_Param_CompanyId_Format = 221;
        private const ushort Err_Post_Request = 222;
        private const ushort Err_XML_Format = 223;
        private const ushort Err_XML_ChronosData = 224;
        private const ushort Err_XML_Info = 225;
        private const ushort Err_XML_Data = 226;
        private const ushort Err_XML_ResType = 227;
        private const ushort Err_XML_ServerVer = 228;
        private const ushort Err_Param_ObjCount_Big = 229;
        private const ushort Err_Param_Obj_Not_Found = 230;
        private const ushort Err_CMD_Format = 231;
        /// <summary>
        /// 232 is named for a bad BCD value, the coding of DIF_BCD_2 through DIF_BCD_12. In BCD
        /// each nibble must be a decimal digit from 0 to 9, so a nibble of 0xA to 0xF cannot be
        /// read as a digit.
        /// </summary>
        private const ushort Err_BCD_Format = 232;
        private const ushort Err_User_Status = 233;
        private const ushort Err_Param_Name_Not_Found = 234;
        private const ushort Err_Record_Not_Exists = 235;
        private const ushort Err_Read_Time_Out = 236;
        private const ushort Err_Pole_ObjType_Format = 237;
        private const ushort Err_Pole_AbonentId_Format = 238;
        private const ushort Err_Param_ResCode_Format = 239;
        private const ushort Err_Pole_DeviceId_Format = 240;
        private const ushort Err_Pole_ResCode_Format = 241;
        private const ushort Err_Pole_TitleId_Format = 242;
        private const ushort Err_Pole_EdId_Format = 243;
        private const ushort Err_Pole_PrefixNum_Format = 244;
        private const ushort Err_Pole_PostfixNum_Format = 245;
        private const ushort Err_Device_Not_Found = 246;
        private const ushort Err_Pole_DevType_Format = 247;
        private const ushort Err_Pole_Ver_Format = 248;
        private const ushort Err_Pole_ModelId_Format = 249;
        private const ushort Err_Pole_Status_Format = 250;
        private const ushort Err_Pole_PovStat_Format = 251;
        private const ushort Err_Pole_PovInterval_Format = 252;
        private const ushort Err_Pole_ManufId_Format = 253;
        private const ushort Err_Client_Old_Version = 254;
        private const ushort Err_Soft_Not_Ready = 255;
        private const ushort Err_Param_Date_Format = 256;
        private const ushort Err_Param_Period_Format = 257;
        private const ushort Err_Pole_Id_Format = 258;
        private const ushort Err_Table_Not_Exist = 259;
        private const ushort Err_Company_Table_Query = 260;
        private const ushort Err_Pole_RegionCode_Format = 261;
        private const ushort Err_Pole_RayonCode_Format = 262;
        private const ushort Err_Pole_CityCode_Format = 263;
        private const ushort Err_Pole_PunktCode_Format = 264;
        private const ushort Err_Pole_StreetCode_Format = 265;
        private const ushort Err_Pole_SocrId_Format = 266;
        private const ushort Err_Pole_StreetSocrId_Format = 267;
        private const ushort Err_Param_UserId_Format = 268;
        private const ushort Err_Pole_ArcDate_Format = 269;
        private const ushort Err_Pole_RecDate_Format = 270;
        private const ushort Err_Param_EdTeplo_Format = 271;
        private const ushort Err_Param_EdElectro_Format = 272;
        private const ushort Err_Param_EdVoda_Format = 273;
        private const ushort Err_Param_EdGas_Format = 274;
        private const ushort Err_User_Not_Found = 275;
        private const ushort Err_Param_UserType_Format = 276;
        private const ushort Err_Param_PasOld_Not_Found = 277;
        private const ushort Err_PasOld_Value = 278;
        private const ushort Err_Param_OdCount_Format = 279;
        private const ushort Err_Param_KvCount_Format = 280;
        private const ushort Err_Param_KvCount_Not_Found = 281;
        private const ushort Err_Param_Index_Value = 282;
        private const ushort Err_Param_Sq_Format = 283;
        private const ushort Err_Param_Login_Not_Found = 284;
        private const ushort Err_Param_PasData_Not_Found = 285;
        private const ushort Err_Param_PasData_Format = 286;
        private const ushort Err_Login_Exist_In_DB = 287;
        private const ushort Err_Param_View_Format = 288;
        private const ushort Err_Param_Month_Format = 289;
        private const ushort Err_Param_DateStart_Format = 290;
        private const ushort Err_Param_DateEnd_Format = 291;
        private const ushort Err_Pole_DateInstall_Format = 292;
        private const ushort Err_Param_Action_Not_Found = 293;
        private const ushort Err_Param_Action_Unknown = 294;
        /// <summary>
        /// Ed_ unit codes are ushort and run from 0 to 43 with no gaps, 44 in all, with Ed_None =
        /// 0. A lookup array indexed by these codes needs 44 slots. Numeric order does not follow
        /// magnitude: Ed_Wh is 1 and Ed_kWh is 2, but Ed_MWh is 34 and Ed_GWh is 42, so a larger
        /// code is not a larger multiple.
        /// </summary>
        private const ushort Ed_None = 0;
        private const ushort Ed_Wh = 1;
        private const ushort Ed_kWh = 2;
        private const ushort Ed_VARh = 3;
        private const ushort Ed_kVARh = 4;
        private const ushort Ed_J = 5;
        private const ushort Ed_kJ = 6;
        private const ushort Ed_Kal = 7;
        private const ushort Ed_kKal = 8;
        private const ushort Ed_GKal = 9;
        private const ushort Ed_m3 = 10;
        private const ushort Ed_l = 11;
        private const ushort Ed_g = 12;
        private const ushort Ed_kg = 13;
        private const ushort Ed_t = 14;
        private const ushort Ed_sec = 15;
        private const ushort Ed_min = 16;
        private const ushort Ed_hour = 17;
        private const ushort Ed_day = 18;
        private const ushort Ed_mounth = 19;
        private const ushort Ed_year = 20;
        /// <summary>
        /// Related units are scattered. Ed_W (21) and Ed_kW (37) are sixteen apart, and the
        /// per-time volume units Ed_m3h, Ed_m3m and Ed_m3s (25 to 27) lie far from Ed_m3 (10). Code
        /// that groups units must list them by name rather than by range.
        /// </summary>
        private const ushort Ed_W = 21;
        private const ushort Ed_Jh = 22;
        private const ushort Ed_MKal = 23;
        private const ushort Ed_MKalh = 24;
        private const ushort Ed_m3h = 25;
        private const ushort Ed_m3m = 26;
        private const ushort Ed_m3s = 27;
        private const ushort Ed_kgh = 28;
        /// <summary>
        /// Temperature units take 29 to 31 and the pressure units Ed_bar and Ed_kgcm2 take 32 and
        /// 33. These are the only two short contiguous runs of one kind of quantity in this part of
        /// the table.
        /// </summary>
        private const ushort Ed_gradC = 29;
        private const ushort Ed_gradK = 30;
        private const ushort Ed_gradF = 31;
        private const ushort Ed_bar = 32;
        private const ushort Ed_kgcm2 = 33;
        private const ushort Ed_MWh = 34;
        private const ushort Ed_MJ = 35;
        private const ushort Ed_GJ = 36;
        private const ushort Ed_kW = 37;
        private const ushort Ed_MW = 38;
        private const ushort Ed_GW = 39;
        private const ushort Ed_proc = 40;
        private const ushort Ed_dBm = 41;
        private const ushort Ed_GWh = 42;
        private const ushort Ed_msec = 43;
        /// <summary>
        /// Title_ codes are ushort and run from 0 to 60 with no gaps, 61 in all, with Title_None =
        /// 0. They are a separate table from Ed_, so a title and a unit are two independent
        /// numbers. For example, Title_Volume (5) can pair with Ed_m3 (10) or with Ed_l (11).
        /// </summary>
        private const ushort Title_None = 0;
        private const ushort Title_Energy = 1;
        private const ushort Title_ElectroEnergy = 2;
        private const ushort Title_ReactiveEnergy = 3;
        private const ushort Title_TermalEnergy = 4;
        private const ushort Title_Volume = 5;
        private const ushort Title_Mass = 6;
        private const ushort Title_TimeWorking = 7;
        private const ushort Title_TimeCharging = 8;
        private const ushort Title_Power = 9;
        private const ushort Title_VolumeFlowRate = 10;
        private const ushort Title_MassFlowRate = 11;
        private const ushort Title_TempDiff = 12;
        private const ushort Title_TempExternal = 13;
        private const ushort Title_Pressure = 14;
        private const ushort Title_Duration = 15;
        private const ushort Title_DurationAver = 16;
        private const ushort Title_Temp = 17;
        private const ushort Title_DeviceModification = 18;
        private const ushort Title_SoftwareVer = 19;
        private const ushort Title_HardwareVer = 20;
        private const ushort Title_State = 21;
        private const ushort Title_Status = 22;
        private const ushort Title_Version = 23;
        private const ushort Title_DateDevTransmit = 24;
        private const ushort Title_TimeDevTransmit = 25;
        private const ushort Title_BatChargeLevel = 26;
        private const ushort Title_SignalLevel = 27;
        private const ushort Title_CoolantVolume = 28;
        private const ushort Title_TermalPower = 29;
        private const ushort Title_TempFlow = 30;
        private const ushort Title_TempReturn = 31;
        private const ushort Title_CoolantFlowRate = 32;
        private const ushort Title_MassOfDemand = 33;
        private const ushort Title_TempColWater = 34;
        private const ushort Title_TempHotWater = 35;
        private const ushort Title_TempAir = 36;
        private const ushort Title_PeriodNormalWork = 37;
        private const ushort Title_PeriodNotCalc = 38;
        private const ushort Title_VolumeAdditionIn = 39;
        /// <summary>
        /// The Rev titles 40 to 43 mirror, in order, 3, 2, 4 and 1 (ReactiveEnergy, ElectroEnergy,
        /// TermalEnergy, Energy). The forward and reverse codes of one quantity are 37, 39, 38 and
        /// 42 apart, so no fixed offset maps one to the other.
        /// </summary>
        private const ushort Title_ReactiveEnergyRev = 40;
        private const ushort Title_ElectroEnergyRev = 41;
        private const ushort Title_TermalEnergyRev = 42;
        private const ushort Title_EnergyRev = 43;
        private const ushort Title_WaterVolume = 44;
        private const ushort Title_GasVolume = 45;
        private const ushort Title_WaterMass = 46;
        private const ushort Title_PeriodPowerUp = 47;
        /// <summary>
        /// Title_UnknownVIF (48) sits inside the table rather than at either end. Neither 0, which
        /// is Title_None, nor the highest code 60 stands for the unknown case.
        /// </summary>
        private const ushort Title_UnknownVIF = 48;
        private const ushort Title_FirmwareVer = 49;
        private const ushort Title_FirmwareId = 50;
        private const ushort Title_PressureFlow = 51;
        private const ushort Title_PressureReturn = 52;
        private const ushort Title_WaterMassFlow = 53;
        private const ushort Title_WaterMassReturn = 54;
        private const ushort Title_ImpDuration = 55;
        private const ushort Title_ImpWeight = 56;
        private const ushort Title_AsseblyNum = 57;
        private const ushort Title_InpAssignment = 58;
        private const ushort Title_ReportDay = 59;
        private const ushort Title_Alarm = 60;
        /// <summary>
        /// Being const, 1024 is fixed at compile time and copied into each expression that uses it,
        /// so changing it takes a rebuild of every place that refers to it.
        /// </summary>
        private const int BufferSize = 1024;
        /// <summary>
        /// None of the fields below has an initializer, so each holds its type's default until
        /// assigned: false for bool, 0 for numbers, null for strings, arrays and object references,
        /// and DateTime.MinValue for TimeResult.
        /// </summary>
        private string newFileName;
        private bool bChannal;
        private bool bCmdOK;
        private bool bCommand;
        private bool bExRf;
        private bool bInfRead;
        /// <summary>
        /// Each of the five IP fields is a uint of exactly 32 bits, the size of an IPv4 address.
        /// The type alone does not fix which octet sits in the high byte.
        /// </summary>
        private uint ip_dns;
        private uint ip_gateway;
        private uint ip_server;
        private uint ip_subnet;
        private uint my_ip;
        /// <summary>
        /// passcount is a ushort. Incrementing it past 65535 wraps to 0 unless the code runs in a
        /// checked context, where it throws OverflowException instead.
        /// </summary>
        private ushort passcount;
        private bool portopen;
        /// <summary>
        /// workerObject and workerThread hold a Parser and a Thread. Windows Forms controls may
        /// only be touched from the thread that created them, so code on workerThread that updates
        /// any control declared here has to go through Invoke or BeginInvoke.
        /// </summary>
        private Parser workerObject;
        private Thread workerThread;
        /// <summary>
        /// ServSocket and ListenSocket are raw System.Net.Sockets sockets. They are held apart from
        /// the TcpClient client and its stream further down, and each stays null until assigned.
        /// </summary>
        private Socket ServSocket;
        private Socket ListenSocket;
        /// <summary>
        /// BytesWait and blen are long, the same type as Stream.Length and Stream.Position, so
        /// sizes over 2 GiB fit without a cast.
        /// </summary>
        private long BytesWait;
        /// <summary>
        /// The public fields here, and the few public controls further down, can be read and
        /// written directly by any object that holds a reference to the form, with no property code
        /// in between.
        /// </summary>
        public ushort BuildNum;
        /// <summary>
        /// DevIndex (short) and devindex (int) differ only in letter case. C# treats them as two
        /// separate fields, so assigning one leaves the other unchanged.
        /// </summary>
        private short DevIndex;
        public ushort Device;
        /// <summary>
        /// Flags holds 32 independent bits. A single bit is tested with a mask, for example (Flags
        /// &amp; 0x4) != 0 for bit 2.
        /// </summary>
        private uint Flags;
        private uint Hourtime;
        public bool RDEV_res;
        public uint RecInfo;
        public uint RecLength;
        public ushort SoftId;
        private bool bEOF;
        private bool bEndDownload;
        public bool bParseTrue;
        private bool bWaitAnswer;
        /// <summary>
        /// sendAccNum is a byte, so incrementing it from 255 wraps to 0 in an unchecked context.
        /// </summary>
        private UdCmd sendCmd;
        private byte sendAccNum;
        /// <summary>
        /// FloatValue is a 32-bit float with about seven significant decimal digits. Copying it to
        /// a double widens it exactly, but a decimal string made from the double can show trailing
        /// digits.
        /// </summary>
        private float FloatValue;
        private int MsgIndex;
        /// <summary>
        /// ResValue is a ulong, up to 18446744073709551615. A negative 64-bit reading stored here
        /// as raw bits reads back as a large positive number unless it is cast to long.
        /// </summary>
        private ulong ResValue;
        /// <summary>
        /// TimeResult starts at DateTime.MinValue, so a read before any assignment gives that value
        /// rather than a real time.
        /// </summary>
        private DateTime TimeResult;
        private string logStr;
        /// <summary>
        /// BinaryWriter writes multi-byte numbers in little-endian order. Fs is a FileStream
        /// declared beside it, and both stay null until assigned.
        /// </summary>
        private BinaryWriter writer;
        private FileStream Fs;
        private long blen;
        /// <summary>
        /// If stream is obtained from client.GetStream(), disposing client also closes that
        /// NetworkStream, so it must not be used after the client is closed.
        /// </summary>
        private TcpClient client;
        private int devindex;
        private NetworkStream stream;
        /// <summary>
        /// sndmsg and split stay null until assigned, so their Length cannot be read before then.
        /// </summary>
        private byte[] sndmsg;
        private string[] split;
        /// <summary>
        /// IContainer comes from the System.ComponentModel import and stays null until assigned.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// SerialPort raises DataReceived on a thread-pool thread rather than the UI thread, so a
        /// handler that changes controls here has to marshal back to the UI thread.
        /// </summary>
        private SerialPort ComPort;
        /// <summary>
        /// ErrorProvider shows an icon next to a control after SetError is called with a non-empty
        /// message, and removes it when the message is empty.
        /// </summary>
        private ErrorProvider errorProvider;
        /// <summary>
        /// tabControl1 and seven TabPage fields: tabMain, tabTechno, tabList, tabServer, tabItf,
        /// tabRadio and tabTuning.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabMain;
        private GroupBox groupBox4;
        private GroupBox groupBox3;
        private Button btnMainRead;
        private TextBox SoftBox;
        private TextBox VersBox;
        private TextBox EditBox;
        private Label label4;
        private Label label2;
        private Label label1;
        private GroupBox groupBox2;
        private Button btnOpen;
        private GroupBox groupBox1;
        private TextBox ConfBox;
        private TabPage tabTechno;
        private TabPage tabList;
        private Button btnClearMain;
        private Button btnAddToMain;
        private Button btnTempDelete;
        private Button btnMainDelete;
        /// <summary>
        /// DevView has the column headers Index, Man, Serial, MVers and Type. Inside this class, an
        /// expression that begins with Type binds to this ColumnHeader field, not to System.Type,
        /// so reflection calls here need System.Type written in full.
        /// </summary>
        private ListView DevView;
        private ColumnHeader Index;
        private ColumnHeader Man;
        private ColumnHeader Serial;
        private ColumnHeader MVers;
        private ColumnHeader Type;
        /// <summary>
        /// TempView has five column headers, TMField through TRSSI. They are separate objects from
        /// DevView's headers, so they must be changed separately.
        /// </summary>
        private ListView TempView;
        private ColumnHeader TMField;
        private ColumnHeader TSerial;
        private ColumnHeader TVersion;
        private ColumnHeader TType;
        private ColumnHeader TRSSI;
        private Button btnTempRead;
        private TabPage tabServer;
        private GroupBox groupBox7;
        private GroupBox groupBox8;
        private Button btnPostWrite;
        private Button btnPostRead;
        private ComboBox FreqBox;
        private TextBox POSTBox;
        private Label label10;
        private Button btnGSMWrite;
        private Button btnGSMRead;
        private TextBox PinBox;
        private Label label9;
        private TextBox RemotePortBox;
        private Label label8;
        private TextBox DomainBox;
        private Label label16;
        private GroupBox groupBox10;
        private TextBox SlaveBox;
        /// <summary>
        /// LinkPeriod and LinkOffset are ToolTip objects, not input controls, despite their names.
        /// </summary>
        private ToolTip LinkPeriod;
        private ToolTip LinkOffset;
        private Button btnSlaveDelete;
        private Button btnSlaweRead;
        private Button btnSlaveWrite;
        private ColumnHeader columnHeader4;
        private Button btnTransmit;
        private Button btnTempClear;
        private TextBox txtDevCount;
        private Label label11;
        private Button btnFromFile;
        private OpenFileDialog openFileDialog1;
        private GroupBox grBoxSendToServer;
        private Button btnWriteGSM;
        private Button btnReadGSM;
        private TabPage tabItf;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        /// <summary>
        /// ItfView lists columnHeader1, columnHeader2 and columnHeader6 here. The headers
        /// columnHeader9 to columnHeader13 are declared further down, and the number in a header's
        /// name does not give its column position.
        /// </summary>
        private ListView ItfView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader6;
        private Button btnItfListRead;
        private ComboBox DevTypeBox;
        private GroupBox groupBox13;
        private Label label29;
        private Label label28;
        private Label label14;
        private Label label13;
        private Label label12;
        private TextBox DevAddrBox;
        private TextBox DevSerialBox;
        private ComboBox DevBaudBox;
        private Button btnDevAdd;
        private Button btnItfListClear;
        private Button btnItfListDelete;
        /// <summary>
        /// Windows Forms radio buttons exclude each other only within the same parent container.
        /// Whether rbtEth, rbtGSM and radioButton1 form one choice therefore depends on the control
        /// that contains them.
        /// </summary>
        private RadioButton rbtEth;
        private RadioButton rbtGSM;
        private RadioButton radioButton1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel strOpen;
        private ToolStripStatusLabel Tsl1;
        private ToolStripStatusLabel TslGarvevia;
        private ToolStripStatusLabel TslResult;
        private ToolStripStatusLabel TslTeh;
        /// <summary>
        /// statusStrip1 is the strip for the ToolStripStatusLabel fields and the
        /// toolStripSplitButton1 declared here. A ToolStripStatusLabel is a tool-strip item, not a
        /// Control, so it has no Invoke of its own.
        /// </summary>
        private StatusStrip statusStrip1;
        private GroupBox groupBox5;
        private CheckBox SynkCheck;
        private Button btnWriteRTC;
        private Button btnReadRTC;
        private Label label6;
        /// <summary>
        /// DatTimePick is a DateTimePicker. Its Value holds both date and time whatever the display
        /// format.
        /// </summary>
        private DateTimePicker DatTimePick;
        private GroupBox groupBox14;
        private ToolTip toolTipID;
        private ToolStripSplitButton toolStripSplitButton1;
        private GroupBox groupBox12;
        private Button btnClearJournal;
        private TabPage tabRadio;
        /// <summary>
        /// RfView is public, so other classes can write to this TextBox directly, but only on the
        /// UI thread.
        /// </summary>
        public TextBox RfView;
        private ListView GarveviaView;
        private ColumnHeader columnHeader8;
        private Button btnBroad;
        private GroupBox grbBroadcast;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private Button btnAddDevice;
        private Button btnReadDevice;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox groupBox22;
        private Button btnSendToServer;
        private Label label31;
        private TextBox FileBox;
        private Button btnFileToSave;
        private TextBox ItfVersBox;
        private Label label33;
        private TextBox ItfManBox;
        private Label label32;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private HelpProvider helpProvider1;
        private Label label34;
        private ComboBox UTCBox;
        private Button btnDownLoad;
        private Button btnAbortDownLoad;
        private Button btnAddItfFromFile;
        private RadioButton radioButton3;
        private TabPage tabTuning;
        /// <summary>
        /// The Box suffix is used here for GroupBox (EetIdBox), TextBox (IdBox) and ComboBox
        /// (LNABox) alike, so the declared type has to be checked before calling Text- or
        /// Items-specific members.
        /// </summary>
        private GroupBox EetIdBox;
        private Button btnSetID;
        private TextBox IdBox;
        private GroupBox groupBox9;
        private TextBox RfBox;
        private Button btnRFWrite;
        private Button btnRFRead;
        private Label label27;
        private Label label26;
        private Label label25;
        private TextBox ThresBox;
        private TextBox PATBox;
        private ComboBox TAmpBox;
        private ComboBox LNABox;
        private ComboBox DVGABox;
        private ComboBox RxAttenBox;
        private TextBox ChannalBox;
        private TextBox RfFreqBox;
        private Label label24;
        private Label label23;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private GroupBox groupBox26;
        private TextBox TuneBox;
        private Button btnSetFreq;
        private Button btnMeter;
        private Label label35;
        private GroupBox groupBox27;
        private Button btn485;
        private Button btn232;
        private Button btnCan;
        private Button btnEth;
        private Button btnGsm;
        private Button btnMem;
        private Label label37;
        private Label label36;
        private TextBox tbEdition;
        private Button btnNew;
        private GroupBox GroupProtect;
        private Button btnResetProtect;
        private Button btnSetProtect;
        /// <summary>
        /// rbtEx485 and rbtExRf are RadioButtons, while bExRf further up is a plain bool field.
        /// Checking the button does not change the field by itself.
        /// </summary>
        private RadioButton rbtEx485;
        private RadioButton rbtExRf;
        /// <summary>
        /// chb485, ChkBox485, Chk232 and ChkBox232 are four different CheckBox fields with similar
        /// names. Reading one says nothing about the others.
        /// </summary>
        private CheckBox chb485;
        private ColumnHeader columnHeader3;
        private GroupBox groupBox29;
        private CheckBox ChkBoxGSM;
        private CheckBox ChkBoxEth;
        private CheckBox ChkBoxCan;
        private CheckBox ChkBox232;
        private CheckBox ChkBox485;
        private CheckBox Chk232;
        private CheckBox ChkEth;
        private GroupBox groupBox17;
        private Button btnOldLoad;
        private Button btnLoadProg;
        private ComboBox SerialBox;
        private ComboBox LoadChannelBox;
        private SplitContainer splitContainer3;
        private GroupBox groupBox25;
        private CheckBox chkLog;
        private Button btnScanPort;
        private GroupBox groupBox18;
        private Button btnReset;
        private CheckBox chkVisibleBox;
        private Button btnParseRSSI;
        private Button btnParseData;
        private Button btnClearView;
        private Button btnSaveView;
        private GroupBox groupEth;
        private Panel panel3;
        private Panel panel4;
        private RadioButton rbtHandDNS;
        private RadioButton rbtAutoDNS;
        private GroupBox groupBoxDNS;
        /// <summary>
        /// Seven fields use iptb.IPTextBox: PreferredBox, ipTextBox1, IpGatewayBox, IpMaskBox,
        /// IpAddressBox, ipServerBox and RemotIpTextBox. That type comes from the iptb namespace,
        /// not from System.Windows.Forms.
        /// </summary>
        private iptb.IPTextBox PreferredBox;
        private iptb.IPTextBox ipTextBox1;
        private RadioButton rbtDNSIP;
        private RadioButton rbtHandIP;
        private Button btnWriteEth;
        private Button btnReadEth;
        private Panel panel2;
        private RadioButton rbtIPAuto;
        private RadioButton rbtIPAddress;
        private GroupBox groupBox19;
        private Label lblIpGateway;
        private Label lblIpMask;
        private Label lblIpAddress;
        private iptb.IPTextBox IpGatewayBox;
        private iptb.IPTextBox IpMaskBox;
        private iptb.IPTextBox IpAddressBox;
        private GroupBox groupBox30;
        private Button btnChanWrite;
        private Button btnChanRead;
        private CheckBox chbChange;
        private Button btnReceptAll;
        /// <summary>
        /// rbt15, rbt12, rbt8 and rbt4 are public, so code outside the form can read or set Checked
        /// on them directly.
        /// </summary>
        public RadioButton rbt15;
        public RadioButton rbt12;
        public RadioButton rbt8;
        public RadioButton rbt4;
        private Button btnFromServer;
        /// <summary>
        /// SlaveView is a public ListView. Its Items collection can be changed from other classes,
        /// but only on the UI thread.
        /// </summary>
        public ListView SlaveView;
        private Button btnDebug;
        private ComboBox DevItfBox;
        private GroupBox groupBox32;
        private CheckBox chbComport;
        private GroupBox groupBox31;
        private TextBox ServerPortBox;
        private Label label40;
        private Label label39;
        private iptb.IPTextBox ipServerBox;
        private CheckBox chbServer;
        private GroupBox groupBox34;
        private Button btnApnWrite;
        private Button btnApnRead;
        private Label label41;
        private Label label38;
        private Label label7;
        private TextBox apn_pass;
        private TextBox apn_login;
        private TextBox apn_name;
        private Button btnPoll;
        private TextBox tbTimeout;
        private Label label42;
        private GroupBox groupBox35;
        private Label label48;
        private Label label47;
        private Label label46;
        private Label label45;
        private Label label44;
        private Label label43;
        private Button btnModemWrite;
        private Button btnModemRead;
        /// <summary>
        /// Six ComboBox fields for modem settings. A ComboBox's SelectedIndex is -1 when nothing is
        /// selected, so reading SelectedItem or Text can give null or an empty string.
        /// </summary>
        private ComboBox ModemSpeedBox;
        private ComboBox ModemParityBox;
        private ComboBox ModemOrderBox;
        private ComboBox ModemDatBox;
        private ComboBox ModemStopBox;
        private ComboBox ModemItfBox;
        private GroupBox groupBox36;
        private Button btnWaitWrite;
        private Button btnWaitRead;
        private Label label51;
        private Label label50;
        private Label label49;
        private TextBox NoConnectBox;
        private TextBox NoDataBox;
        private TextBox WaitDataBox;
        private Button btnModemExit;
        private GroupBox groupBox37;
        private Button btnWrite485;
        private Button btnRead485;
        private ComboBox cmbBdr485;
        private ComboBox cmbI415;
        private Label lblMyMac;
        private Label lblMyServer;
        private Label lblMyGetway;
        private Label lblMyMask;
        private Label lblMyIp;
        private Button btnReadMyIp;
        private Label lblMyDns;
        private Button btnTransmitOnly;
        private Button btnPollAll;
        private CheckBox chkGsmRSSI;
        /// <summary>
        /// The type is written as System.Windows.Forms.Timer because System.Threading is also
        /// imported and has its own Timer, so the bare name Timer would not compile. The Windows
        /// Forms timer raises Tick on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer tmrGsmRssi;
        private Label lblGsmRssi;
        private GroupBox groupBox39;
        private Label label3;
        private iptb.IPTextBox RemotIpTextBox;
        private TextBox PortBox;
        private Button btnRemoteWrite;
        private Button btnRemoteRead;
        private Label label5;
        private TextBox RemoteCtrlPortBox;
        private RadioButton rbtClient;
        private RadioButton rbtServer;
        /// <summary>
        /// tmrConnection is public, so other classes can start, stop or re-time it through Enabled,
        /// Start, Stop and Interval.
        /// </summary>
        public System.Windows.Forms.Timer tmrConnection;
        private GroupBox grpBoxAdditionalServer;
        private Label label15;
        private Button btnGSMAddWrite;
        private Button btnGSMAddRead;
        private TextBox RemoteAddPortBox;
        private TextBox DomainAddBox;
        private Label label56;
        private CheckBox chkUseAdditionalSrv;
        private Label label57;
        private Label label55;
        /// <summary>
        /// saveFileDialog1 and openFileDialog1 return DialogResult.OK from ShowDialog only when the
        /// user confirms. FileName is meaningful only after that.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        private Button btnSaveTemp;
        private Button btnSaveList;
        private Button btnSaveItf;
        private GroupBox groupBox38;
        private Button btnVRead;
        private Label label54;
        private Label label53;
        private Label label52;
        private TextBox tbVGSM;
        private TextBox tbVAccum;
        private TextBox tbVOuter;
        /// <summary>
        /// rbtSrvOther, rbtSrvChron and radioButton4, and separately rbtAddSrvOther and
        /// rbtAddSrvChron, are radio buttons. Each set excludes only buttons that share its parent
        /// container.
        /// </summary>
        private RadioButton rbtSrvOther;
        private RadioButton rbtSrvChron;
        private RadioButton radioButton4;
        private RadioButton rbtAddSrvOther;
        private RadioButton rbtAddSrvChron;
        private Button btnTestConnection;
        private GroupBox groupBox33;
        private Button btnNetModeWrite;
        private Button btnNetModeRead;
        private ComboBox NetModeBox;
        private GroupBox groupBox16;
        private Button btnWriteMode;
        private Button btnReadMode;
        private RadioButton rbtReceive;
        /// <summary>
        /// rbtListen and, below, chkReceptAll are public, so their Checked state can be read and
        /// set from outside the form.
        /// </summary>
        public RadioButton rbtListen;
        private GroupBox groupBox28;
        private CheckBox chkCommand;
        private Button btnReadFlag;
        private Button btnResetFlag;
        private Button btnSetFlag;
        public CheckBox chkReceptAll;
        private GroupBox groupBox15;
        /// <summary>
        /// RfLenBox is a TextBox, so any length entered in it arrives as text and must be parsed
        /// before use as a number.
        /// </summary>
        private TextBox RfLenBox;
        private Button btnWriteDeviceLen;
        private Button btnReadDeviceLen;
        private Button btnEthOpen;
        private GroupBox groupBox6;
        private CheckBox chbEvenHour;
        private Button btnPeriodWrite;
        private Button btnPeriodRead;
        private ComboBox PeriodBox;
        private GroupBox groupBox11;
        private Button btnIread;
        private Button btnImulWrite;
        private Label label58;
        private TextBox IresBox;
        private Button btnImulRead;
        private TextBox ImulBox;
        private RadioButton rbtAll;
        private RadioButton rbtNotSended;
        private Label label59;
        /// <summary>
        /// RSpauseBox is a TextBox too. Its content is a string until parsed, and int.TryParse
        /// returns false on empty or non-numeric text.
        /// </summary>
        private TextBox RSpauseBox;
        private Label label30;
        /// <summary>
        /// SlaveIDs is a public string with no initializer, so it is null, not empty, until some
        /// code assigns it.
        /// </summary>
        public string SlaveIDs;
    }

}
