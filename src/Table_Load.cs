/*
 * Parses the packed table database into the static dictionaries on Table, reading each table in
 * one fixed order from a single BinaryReader. Each table has a hard-coded row count, each row is
 * read field by field, and each row is keyed by its Num column. The byte layout carries no headers
 * or counts, so TableDB and this reader must agree exactly on table order, row counts and each
 * field's type. One mismatch shifts every later read. The bytes come either from the caller, as
 * DataManager passes the downloaded file, or from a TableDB TextAsset in Resources.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class Table_Load : Singleton<Table_Load>
{
   /// <summary>
   /// All table loops share this reader, and its position moves forward through the stream, so the
   /// loops must run in exactly this order.
   /// </summary>
   private BinaryReader m_TableDataBinary;
   private TextAsset m_Textasset;

   /// <summary>
   /// Each row_ field holds only the row being built, and its loop overwrites it on every pass.
   /// After loading, each field holds the last row of its table.
   /// </summary>
   private PR row_PR;
   private Multilingual row_Multilingual;
   private Oasis_Tab row_Oasis_Tab;
   private Oasis_Up row_Oasis_Up;
   private Seed_Up row_Seed_Up;
   private Quest_Tab row_Quest_Tab;
   private Quest_Up row_Quest_Up;
   private Quest_All row_Quest_All;
   private Explore row_Explore;
   private Artifact row_Artifact;
   private Artifact_Bonus row_Artifact_Bonus;
   private ShopHeart row_ShopHeart;
   private ShopGem row_ShopGem;
   private Achieve row_Achieve;
   private Music_Lv row_Music_Lv;
   private BGM row_BGM;
   private MusicCode row_MusicCode;
   private Dialog row_Dialog;
   private Dialog_Ad row_Dialog_Ad;
   private Tutorial row_Tutorial;
   private Land row_Land;

   /// <summary>
   /// setLanugage is not read. When bytes are passed, the stream is always parsed and every Table
   /// dictionary is replaced. Without bytes, the Resources copy is parsed only while Table.Data_PR
   /// is null.
   /// </summary>
   public void Load_TableDB(string setLanugage, byte[] bytes = null)
   {
      MemoryStream fileStream;

      if (bytes != null) {
         fileStream = new MemoryStream( bytes );
      } else {
         // Data_PR is the first dictionary assigned below, so a non-null value means a load has
         // already started.
         if (Table.Data_PR != null) {
            return;
         }
         
         // If no TextAsset named TableDB exists, the as-cast gives null and reading .bytes on the
         // next line throws NullReferenceException.
         m_Textasset = Resources.Load("TableDB") as TextAsset;
         fileStream = new MemoryStream( m_Textasset.bytes );
      }

      // BinaryReader uses UTF-8 by default. ReadInt32 and ReadSingle each take 4 little-endian
      // bytes, and ReadString takes a 7-bit encoded length prefix followed by that many bytes. If
      // the stream ends early, EndOfStreamException is thrown partway through, and the tables
      // before that point stay replaced.
      m_TableDataBinary = new BinaryReader( fileStream );
      
      // Each capacity equals the row count, so no dictionary resizes during its loop. As a
      // row-size example, Num takes 4 bytes, Key "ab" takes 1 length byte plus 2, and Value "c"
      // takes 2, so the row is 4 + 3 + 2 = 9 bytes.
      Table.Data_PR            = new Dictionary<int, PR>(3);
      for(int i = 0; i < 3; i++){
         row_PR = new PR();         row_PR.Num            = m_TableDataBinary.ReadInt32();         row_PR.Key            = m_TableDataBinary.ReadString();         row_PR.Value          = m_TableDataBinary.ReadString();

         // Dictionary.Add throws ArgumentException if a Num repeats, so Num must be unique within
         // each table. This holds for every table below.
         Table.Data_PR.Add(row_PR.Num, row_PR);
      }
      

      // Each of the 602 rows is Num followed by 13 strings, one per language column, read in the
      // column order shown.
      Table.Data_Multilingual            = new Dictionary<int, Multilingual>(602);
      for(int i = 0; i < 602; i++){
         row_Multilingual = new Multilingual();         row_Multilingual.Num            = m_TableDataBinary.ReadInt32();         row_Multilingual.KR             = m_TableDataBinary.ReadString();         row_Multilingual.US             = m_TableDataBinary.ReadString();         row_Multilingual.JP             = m_TableDataBinary.ReadString();         row_Multilingual.CN             = m_TableDataBinary.ReadString();         row_Multilingual.TW             = m_TableDataBinary.ReadString();         row_Multilingual.DE             = m_TableDataBinary.ReadString();         row_Multilingual.RU             = m_TableDataBinary.ReadString();         row_Multilingual.ES             = m_TableDataBinary.ReadString();         row_Multilingual.IT             = m_TableDataBinary.ReadString();         row_Multilingual.id             = m_TableDataBinary.ReadString();         row_Multilingual.th             = m_TableDataBinary.ReadString();         row_Multilingual.PT             = m_TableDataBinary.ReadString();         row_Multilingual.FR             = m_TableDataBinary.ReadString();

         Table.Data_Multilingual.Add(row_Multilingual.Num, row_Multilingual);
      }
      

      // Each row is Num, the IconName string, then 15 Int32 fields, which is 64 bytes plus the
      // string's bytes.
      Table.Data_Oasis_Tab            = new Dictionary<int, Oasis_Tab>(6);
      for(int i = 0; i < 6; i++){
         row_Oasis_Tab = new Oasis_Tab();         row_Oasis_Tab.Num            = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.IconName       = m_TableDataBinary.ReadString();         row_Oasis_Tab.Info           = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.Info2          = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.TapPerH        = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.SecPerH        = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.InitValue      = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.HeartIncrease  = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.MaxLv          = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.CostH          = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.CostG          = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.CostIncrease   = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.BuyCost        = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.CoolTime       = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.Oasis_Level    = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.RunTime        = m_TableDataBinary.ReadInt32();         row_Oasis_Tab.More_Info      = m_TableDataBinary.ReadInt32();

         Table.Data_Oasis_Tab.Add(row_Oasis_Tab.Num, row_Oasis_Tab);
      }
      

      // The GroupName string comes after the four Int32 fields. This table has 201 rows, while
      // Seed_Up has 200.
      Table.Data_Oasis_Up            = new Dictionary<int, Oasis_Up>(201);
      for(int i = 0; i < 201; i++){
         row_Oasis_Up = new Oasis_Up();         row_Oasis_Up.Num            = m_TableDataBinary.ReadInt32();         row_Oasis_Up.OasisLv        = m_TableDataBinary.ReadInt32();         row_Oasis_Up.Type           = m_TableDataBinary.ReadInt32();         row_Oasis_Up.Increase       = m_TableDataBinary.ReadInt32();         row_Oasis_Up.GroupName         = m_TableDataBinary.ReadString();

         Table.Data_Oasis_Up.Add(row_Oasis_Up.Num, row_Oasis_Up);
      }
      

      // All four columns are Int32, so each row is 16 bytes and the table is 200 × 16 = 3200
      // bytes.
      Table.Data_Seed_Up            = new Dictionary<int, Seed_Up>(200);
      for(int i = 0; i < 200; i++){
         row_Seed_Up = new Seed_Up();         row_Seed_Up.Num            = m_TableDataBinary.ReadInt32();         row_Seed_Up.SeedLv         = m_TableDataBinary.ReadInt32();         row_Seed_Up.Type           = m_TableDataBinary.ReadInt32();         row_Seed_Up.Increase       = m_TableDataBinary.ReadInt32();

         Table.Data_Seed_Up.Add(row_Seed_Up.Num, row_Seed_Up);
      }
      

      // InitValue, HeartIncrease, Cost and Auto_Heart are strings and Time is a Single, while the
      // other columns are Int32. Each read call must match its column's type in the file.
      Table.Data_Quest_Tab            = new Dictionary<int, Quest_Tab>(10);
      for(int i = 0; i < 10; i++){
         row_Quest_Tab = new Quest_Tab();         row_Quest_Tab.Num            = m_TableDataBinary.ReadInt32();         row_Quest_Tab.IconName       = m_TableDataBinary.ReadString();         row_Quest_Tab.Info           = m_TableDataBinary.ReadInt32();         row_Quest_Tab.InitValue      = m_TableDataBinary.ReadString();         row_Quest_Tab.HeartIncrease  = m_TableDataBinary.ReadString();         row_Quest_Tab.Time           = m_TableDataBinary.ReadSingle();         row_Quest_Tab.Cost           = m_TableDataBinary.ReadString();         row_Quest_Tab.CostIncrease   = m_TableDataBinary.ReadInt32();         row_Quest_Tab.Auto_Heart     = m_TableDataBinary.ReadString();         row_Quest_Tab.Auto_Gem       = m_TableDataBinary.ReadInt32();         row_Quest_Tab.More_Info      = m_TableDataBinary.ReadInt32();

         Table.Data_Quest_Tab.Add(row_Quest_Tab.Num, row_Quest_Tab);
      }
      

      // Each row is five Int32 fields, 20 bytes, so the table is 200 × 20 = 4000 bytes.
      Table.Data_Quest_Up            = new Dictionary<int, Quest_Up>(200);
      for(int i = 0; i < 200; i++){
         row_Quest_Up = new Quest_Up();         row_Quest_Up.Num            = m_TableDataBinary.ReadInt32();         row_Quest_Up.QuestLv        = m_TableDataBinary.ReadInt32();         row_Quest_Up.Type           = m_TableDataBinary.ReadInt32();         row_Quest_Up.SpeedUp        = m_TableDataBinary.ReadInt32();         row_Quest_Up.HeartUp        = m_TableDataBinary.ReadInt32();

         Table.Data_Quest_Up.Add(row_Quest_Up.Num, row_Quest_Up);
      }
      

      // It has the same five-Int32 layout as Quest_Up, so 100 rows take 2000 bytes.
      Table.Data_Quest_All            = new Dictionary<int, Quest_All>(100);
      for(int i = 0; i < 100; i++){
         row_Quest_All = new Quest_All();         row_Quest_All.Num            = m_TableDataBinary.ReadInt32();         row_Quest_All.QuestAllLv     = m_TableDataBinary.ReadInt32();         row_Quest_All.Type           = m_TableDataBinary.ReadInt32();         row_Quest_All.SpeedUp        = m_TableDataBinary.ReadInt32();         row_Quest_All.HeartUp        = m_TableDataBinary.ReadInt32();

         Table.Data_Quest_All.Add(row_Quest_All.Num, row_Quest_All);
      }
      

      // IconName and InitValue are strings, followed by 11 Int32 fields.
      Table.Data_Explore            = new Dictionary<int, Explore>(4);
      for(int i = 0; i < 4; i++){
         row_Explore = new Explore();         row_Explore.Num            = m_TableDataBinary.ReadInt32();         row_Explore.IconName       = m_TableDataBinary.ReadString();         row_Explore.InitValue      = m_TableDataBinary.ReadString();         row_Explore.HeartIncrease  = m_TableDataBinary.ReadInt32();         row_Explore.RewardHeart    = m_TableDataBinary.ReadInt32();         row_Explore.RewardGem      = m_TableDataBinary.ReadInt32();         row_Explore.RunTime        = m_TableDataBinary.ReadInt32();         row_Explore.CoolTime       = m_TableDataBinary.ReadInt32();         row_Explore.ResetGem       = m_TableDataBinary.ReadInt32();         row_Explore.UnlockType     = m_TableDataBinary.ReadInt32();         row_Explore.UnlockLv       = m_TableDataBinary.ReadInt32();         row_Explore.Option         = m_TableDataBinary.ReadInt32();         row_Explore.Info           = m_TableDataBinary.ReadInt32();         row_Explore.SubInfo        = m_TableDataBinary.ReadInt32();

         Table.Data_Explore.Add(row_Explore.Num, row_Explore);
      }
      

      // InitValue and Increase are read as Single, IconName as a string, and the rest as Int32.
      Table.Data_Artifact            = new Dictionary<int, Artifact>(20);
      for(int i = 0; i < 20; i++){
         row_Artifact = new Artifact();         row_Artifact.Num            = m_TableDataBinary.ReadInt32();         row_Artifact.IconName       = m_TableDataBinary.ReadString();         row_Artifact.Info           = m_TableDataBinary.ReadInt32();         row_Artifact.Info2          = m_TableDataBinary.ReadInt32();         row_Artifact.InitValue      = m_TableDataBinary.ReadSingle();         row_Artifact.Increase       = m_TableDataBinary.ReadSingle();         row_Artifact.MaxLv          = m_TableDataBinary.ReadInt32();         row_Artifact.Cost           = m_TableDataBinary.ReadInt32();         row_Artifact.CostIncrease   = m_TableDataBinary.ReadInt32();         row_Artifact.BuyCost        = m_TableDataBinary.ReadInt32();         row_Artifact.UnlockType     = m_TableDataBinary.ReadInt32();         row_Artifact.UnlockInfo     = m_TableDataBinary.ReadInt32();         row_Artifact.UnlockInfo2    = m_TableDataBinary.ReadInt32();         row_Artifact.Type           = m_TableDataBinary.ReadInt32();

         Table.Data_Artifact.Add(row_Artifact.Num, row_Artifact);
      }
      

      // Each row is two Int32 fields and then the ArtifactBonus string.
      Table.Data_Artifact_Bonus            = new Dictionary<int, Artifact_Bonus>(300);
      for(int i = 0; i < 300; i++){
         row_Artifact_Bonus = new Artifact_Bonus();         row_Artifact_Bonus.Num            = m_TableDataBinary.ReadInt32();         row_Artifact_Bonus.ArtifactTotalLv         = m_TableDataBinary.ReadInt32();         row_Artifact_Bonus.ArtifactBonus         = m_TableDataBinary.ReadString();

         Table.Data_Artifact_Bonus.Add(row_Artifact_Bonus.Num, row_Artifact_Bonus);
      }
      

      Table.Data_ShopHeart            = new Dictionary<int, ShopHeart>(7);
      for(int i = 0; i < 7; i++){
         row_ShopHeart = new ShopHeart();         row_ShopHeart.Num            = m_TableDataBinary.ReadInt32();         row_ShopHeart.IconName       = m_TableDataBinary.ReadString();         row_ShopHeart.Info           = m_TableDataBinary.ReadInt32();         row_ShopHeart.Type           = m_TableDataBinary.ReadInt32();         row_ShopHeart.BuyCost        = m_TableDataBinary.ReadInt32();         row_ShopHeart.Option         = m_TableDataBinary.ReadInt32();         row_ShopHeart.Priority         = m_TableDataBinary.ReadInt32();

         Table.Data_ShopHeart.Add(row_ShopHeart.Num, row_ShopHeart);
      }
      

      // BuyCost is a Single. TagIcon and Use are strings placed between the Int32 fields Piece and
      // Priority.
      Table.Data_ShopGem            = new Dictionary<int, ShopGem>(11);
      for(int i = 0; i < 11; i++){
         row_ShopGem = new ShopGem();         row_ShopGem.Num            = m_TableDataBinary.ReadInt32();         row_ShopGem.IconName       = m_TableDataBinary.ReadString();         row_ShopGem.Info           = m_TableDataBinary.ReadInt32();         row_ShopGem.GetGem         = m_TableDataBinary.ReadInt32();         row_ShopGem.BuyCost        = m_TableDataBinary.ReadSingle();         row_ShopGem.Piece          = m_TableDataBinary.ReadInt32();			row_ShopGem.TagIcon			= m_TableDataBinary.ReadString ();			row_ShopGem.Use        		= m_TableDataBinary.ReadString ();		row_ShopGem.Priority         = m_TableDataBinary.ReadInt32();

         Table.Data_ShopGem.Add(row_ShopGem.Num, row_ShopGem);
      }
      

      Table.Data_Achieve            = new Dictionary<int, Achieve>(50);
      for(int i = 0; i < 50; i++){
         row_Achieve = new Achieve();         row_Achieve.Num            = m_TableDataBinary.ReadInt32();         row_Achieve.IconName       = m_TableDataBinary.ReadString();         row_Achieve.Info           = m_TableDataBinary.ReadInt32();         row_Achieve.Info2          = m_TableDataBinary.ReadInt32();         row_Achieve.Value          = m_TableDataBinary.ReadInt32();         row_Achieve.RewardGem      = m_TableDataBinary.ReadInt32();

         Table.Data_Achieve.Add(row_Achieve.Num, row_Achieve);
      }
      

      // Each row is three Int32 fields, 12 bytes, so 6 rows take 72 bytes.
      Table.Data_Music_Lv            = new Dictionary<int, Music_Lv>(6);
      for(int i = 0; i < 6; i++){
         row_Music_Lv = new Music_Lv();         row_Music_Lv.Num            = m_TableDataBinary.ReadInt32();         row_Music_Lv.OasisLv        = m_TableDataBinary.ReadInt32();         row_Music_Lv.Type           = m_TableDataBinary.ReadInt32();

         Table.Data_Music_Lv.Add(row_Music_Lv.Num, row_Music_Lv);
      }
      

      // FileName, Title and Lang are strings, and DayType and WeatherType sit between them as
      // Int32.
      Table.Data_BGM            = new Dictionary<int, BGM>(9);
      for(int i = 0; i < 9; i++){
         row_BGM = new BGM();         row_BGM.Num            = m_TableDataBinary.ReadInt32();         row_BGM.FileName       = m_TableDataBinary.ReadString();         row_BGM.Title          = m_TableDataBinary.ReadString();         row_BGM.DayType        = m_TableDataBinary.ReadInt32();         row_BGM.WeatherType    = m_TableDataBinary.ReadInt32();         row_BGM.Lang           = m_TableDataBinary.ReadString();

         Table.Data_BGM.Add(row_BGM.Num, row_BGM);
      }
      

      Table.Data_MusicCode            = new Dictionary<int, MusicCode>(185);
      for(int i = 0; i < 185; i++){
         row_MusicCode = new MusicCode();         row_MusicCode.Num            = m_TableDataBinary.ReadInt32();         row_MusicCode.Code           = m_TableDataBinary.ReadString();         row_MusicCode.Type           = m_TableDataBinary.ReadInt32();

         Table.Data_MusicCode.Add(row_MusicCode.Num, row_MusicCode);
      }
      

      // Dialog and Dialog_Ad rows are two Int32 fields, 8 bytes each, so these tables are 81 × 8 =
      // 648 and 12 × 8 = 96 bytes.
      Table.Data_Dialog            = new Dictionary<int, Dialog>(81);
      for(int i = 0; i < 81; i++){
         row_Dialog = new Dialog();         row_Dialog.Num            = m_TableDataBinary.ReadInt32();         row_Dialog.Info           = m_TableDataBinary.ReadInt32();

         Table.Data_Dialog.Add(row_Dialog.Num, row_Dialog);
      }
      

      Table.Data_Dialog_Ad            = new Dictionary<int, Dialog_Ad>(12);
      for(int i = 0; i < 12; i++){
         row_Dialog_Ad = new Dialog_Ad();         row_Dialog_Ad.Num            = m_TableDataBinary.ReadInt32();         row_Dialog_Ad.Info           = m_TableDataBinary.ReadInt32();

         Table.Data_Dialog_Ad.Add(row_Dialog_Ad.Num, row_Dialog_Ad);
      }
      

      // Ten Int32 fields, including progress_value_str, come before the focus_obj string.
      Table.Data_Tutorial            = new Dictionary<int, Tutorial>(11);
      for(int i = 0; i < 11; i++){
         row_Tutorial = new Tutorial();         row_Tutorial.Num            = m_TableDataBinary.ReadInt32();         row_Tutorial.next_num            = m_TableDataBinary.ReadInt32();         row_Tutorial.open_trigger1            = m_TableDataBinary.ReadInt32();         row_Tutorial.open_trigger2            = m_TableDataBinary.ReadInt32();         row_Tutorial.open_value1            = m_TableDataBinary.ReadInt32();         row_Tutorial.open_value2            = m_TableDataBinary.ReadInt32();         row_Tutorial.progress_trigger            = m_TableDataBinary.ReadInt32();         row_Tutorial.progress_value            = m_TableDataBinary.ReadInt32();         row_Tutorial.progress_sub_value            = m_TableDataBinary.ReadInt32();         row_Tutorial.progress_value_str            = m_TableDataBinary.ReadInt32();         row_Tutorial.focus_obj            = m_TableDataBinary.ReadString();

         Table.Data_Tutorial.Add(row_Tutorial.Num, row_Tutorial);
      }
      

      // This is the last table in the stream. PreFix is a string between the Int32 fields
      // PriceType and Priority.
      Table.Data_Land            = new Dictionary<int, Land>(3);
      for(int i = 0; i < 3; i++){
         row_Land = new Land();         row_Land.Num            = m_TableDataBinary.ReadInt32();         row_Land.IconName       = m_TableDataBinary.ReadString();         row_Land.Price          = m_TableDataBinary.ReadInt32();         row_Land.PriceType      = m_TableDataBinary.ReadInt32();         row_Land.PreFix        	= m_TableDataBinary.ReadString ();         row_Land.Priority        = m_TableDataBinary.ReadInt32();         row_Land.Service        = m_TableDataBinary.ReadInt32();

         Table.Data_Land.Add(row_Land.Num, row_Land);
      }
      

      // Closing the reader also closes the MemoryStream under it. Bytes after the last Land row
      // are never read, so trailing data raises no error.
      m_TableDataBinary.Close();
   }
   
}
