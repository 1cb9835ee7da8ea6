/*
 * Holds one HL7 BTX segment as nineteen typed fields and converts it to and from delimited text.
 * Parser gets the fields split by the base class and builds one data-type object for each
 * non-empty field by position, splitting index 17 into repeats. SegmentToString writes the same
 * properties back in the same order. A present value is written behind a field separator, while
 * the separators for absent values wait in a buffer until a later value is written. The two
 * directions share only the property values, so a new field has to take the same position in the
 * field list, the parser's branch chain and the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
  /// <summary> Blood  Product Transfusion</summary>
  public class BTX_Segment:Segment
  {
    /// <summary>
    /// Backing fields for the properties below, in segment order; each stays null until the parser
    /// meets a non-empty value at its position or a caller assigns it.
    /// </summary>
    SI_DataType btxSetIdBTX;
    EI_DataType btxDonationId;
    CNE_DataType btxBloodComponent;
    CNE_DataType btxBloodGroup;
    CWE_DataType btxCommercialProduct;
    XON_DataType btxManufacturer;
    EI_DataType btxLotNumber;
    NM_DataType btxQuantity;
    NM_DataType btxAmount;
    CWE_DataType btxUnits;
    CWE_DataType btxTransfusionDispositionStatus;
    ID_DataType btxMessageStatus;
    DTM_DataType btxDateTimeOfStatus;
    XCN_DataType btxTransfusionAdministrator;
    XCN_DataType btxTransfusionVerifier;
    DTM_DataType btxTransfusionStartDateTimeOfStatus;
    DTM_DataType btxTransfusionEndDateTimeOfStatus;
    /// <summary>
    /// The only repeating field here: after Parser runs it always holds an array, which is empty
    /// when the text had no value at index 17.
    /// </summary>
    CWE_DataType[] btxAdverseReactionType;
    CWE_DataType btxTransfusionInterruptedReason;

    /// <summary>
    /// The writer puts this first field right after the "BTX" header and its separator, so the
    /// field carries no leading separator of its own.
    /// </summary>
    public SI_DataType setIdBtx
    {
      get { return btxSetIdBTX; }
      set { btxSetIdBTX=value; }
    }
    /// <summary>献血ID 献血を特定するためのコードである。</summary>
    public EI_DataType bcDonationId
    {
      get { return btxDonationId; }
      set { btxDonationId=value; }
    }
    /// <summary>血液成分</summary>
    public CNE_DataType bcComponent
    {
      get { return btxBloodComponent; }
      set { btxBloodComponent=value; }
    }
    /// <summary>血液型</summary>
    public CNE_DataType bcBloodGroup
    {
      get { return btxBloodGroup; }
      set { btxBloodGroup=value; }
    }
    /// <summary>商品名 使用された自社製品のことである。</summary>
    public CWE_DataType cpCommercialProduct
    {
      get { return btxCommercialProduct; }
      set { btxCommercialProduct=value; }
    }
    /// <summary>取扱い会社 商品を取扱っている会社のことである。</summary>
    public XON_DataType cpManufacturer
    {
      get { return btxManufacturer; }
      set { btxManufacturer=value; }
    }
    /// <summary>ロット番号 製造番号・ロット番号のことである。</summary>
    public EI_DataType cpLotNumber
    {
      get { return btxLotNumber; }
      set { btxLotNumber=value; }
    }
    /// <summary>引当バック数 引き当てされているバック数のことである。</summary>
    public NM_DataType bpQuantity
    {
      get { return btxQuantity; }
      set { btxQuantity=value; }
    }
    /// <summary>総量 合計量のことである。</summary>
    public NM_DataType bpAmount
    {
      get { return btxAmount; }
      set { btxAmount=value; }
    }
    /// <summary>量の単位</summary>
    public CWE_DataType bpUnits
    {
      get { return btxUnits; }
      set { btxUnits=value; }
    }
    /// <summary>輸血処置状態 輸血を行った結果の状態のことである。使用、破棄等の値をとる。</summary>
    public CWE_DataType bpTransfusionDispositionStatus
    {
      get { return btxTransfusionDispositionStatus; }
      set { btxTransfusionDispositionStatus=value; }
    }
    /// <summary>電送状態</summary>
    public ID_DataType bpMessageStatus
    {
      get { return btxMessageStatus; }
      set { btxMessageStatus=value; }
    }
    /// <summary>電送日付</summary>
    public DTM_DataType bpDateTimeOfStatus
    {
      get { return btxDateTimeOfStatus; }
      set { btxDateTimeOfStatus=value; }
    }
    /// <summary>輸血実施者 輸血を行った人間のことである。</summary>
    public XCN_DataType bpTransfusionAdministrator
    {
      get { return btxTransfusionAdministrator; }
      set { btxTransfusionAdministrator=value; }
    }
    /// <summary>輸血確認者</summary>
    public XCN_DataType bpTransfusionVerifier
    {
      get { return btxTransfusionVerifier; }
      set { btxTransfusionVerifier=value; }
    }
    /// <summary>輸血開始日付指定する日付</summary>
    public DTM_DataType bpTransfusionStartDateTimeOfStatus
    {
      get { return btxTransfusionStartDateTimeOfStatus; }
      set { btxTransfusionStartDateTimeOfStatus=value; }
    }
    /// <summary>輸血終了日付指定する日付</summary>
    public DTM_DataType bpTransfusionEndDateTimeOfStatus
    {
      get { return btxTransfusionEndDateTimeOfStatus; }
      set { btxTransfusionEndDateTimeOfStatus=value; }
    }
    /// <summary>副作用のタイプ</summary>
    public CWE_DataType[] bpAdverseReactionType
    {
      get { return btxAdverseReactionType; }
      set { btxAdverseReactionType=value; }
    }
    /// <summary>輸血中断理由 使用、破棄以外の場合の理由のことである。</summary>
    public CWE_DataType bpTransfusionInterruptedReason
    {
      get { return btxTransfusionInterruptedReason; }
      set { btxTransfusionInterruptedReason=value; }
    }

    /// <summary>Blood  Product Transfusion(BTX_Segment_)コンストラクタ</summary>
    public BTX_Segment()
    { }

    /// <summary>Blood  Product Transfusion(BTX_Segment_)コンストラクタ</summary>
    public BTX_Segment(String str)
    {
      // Uses '|' as the field separator and '^', '~', a backslash and '&' as the encoding
      // characters, then passes the text to the base SegmentParser; the Parser override below
      // takes the same three arguments.
      SegmentParser(str, '|', new char[4] { '^', '~', '\\', '&' });
    }

    /// <summary>Blood  Product Transfusion(BTX_Segment_)コンストラクタ</summary>
    public BTX_Segment(String str, char fieldSeperator, char[] encodingChars)
    {
      // Same as the one-argument form but with delimiters chosen by the caller; encodingChars must
      // be long enough to index with REPETITION_SEPERATOR, which the parser uses for index 17.
      SegmentParser(str, fieldSeperator, encodingChars);
    }

    /// <summary>
    /// Index 0 here matches the value the writer puts right after the "BTX" header, and each later
    /// index is the next field. Indexes past 18 fall through every branch and are ignored.
    /// </summary>
    protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
    {
      // Repeats of index 17 are collected here and copied into the property after the loop.
      List<CWE_DataType> tAdverseReactionType=new List<CWE_DataType>();
      String[] fields=RemoveSegHeadAndSplit(str, fieldSeperator);
      for (int i=0; i<fields.Length; i++)
      {
        // A blank field is not parsed at all, so its property keeps its earlier value, which is
        // null on a new instance.
        if (fields[i]!="")
        {
          // Index 17 is split on the repetition character, so "A~B" with '~' as that character
          // gives two CWE values; every other index builds one value from the whole field.
          if (i==0)
            setIdBtx=new SI_DataType(fields[i], encodingChars, false);
          else if (i==1)
            bcDonationId=new EI_DataType(fields[i], encodingChars, false);
          else if (i==2)
            bcComponent=new CNE_DataType(fields[i], encodingChars, false);
          else if (i==3)
            bcBloodGroup=new CNE_DataType(fields[i], encodingChars, false);
          else if (i==4)
            cpCommercialProduct=new CWE_DataType(fields[i], encodingChars, false);
          else if (i==5)
            cpManufacturer=new XON_DataType(fields[i], encodingChars, false);
          else if (i==6)
            cpLotNumber=new EI_DataType(fields[i], encodingChars, false);
          else if (i==7)
            bpQuantity=new NM_DataType(fields[i], encodingChars, false);
          else if (i==8)
            bpAmount=new NM_DataType(fields[i], encodingChars, false);
          else if (i==9)
            bpUnits=new CWE_DataType(fields[i], encodingChars, false);
          else if (i==10)
            bpTransfusionDispositionStatus=new CWE_DataType(fields[i], encodingChars, false);
          else if (i==11)
            bpMessageStatus=new ID_DataType(fields[i], encodingChars, false);
          else if (i==12)
            bpDateTimeOfStatus=new DTM_DataType(fields[i], encodingChars, false);
          else if (i==13)
            bpTransfusionAdministrator=new XCN_DataType(fields[i], encodingChars, false);
          else if (i==14)
            bpTransfusionVerifier=new XCN_DataType(fields[i], encodingChars, false);
          else if (i==15)
            bpTransfusionStartDateTimeOfStatus=new DTM_DataType(fields[i], encodingChars, false);
          else if (i==16)
            bpTransfusionEndDateTimeOfStatus=new DTM_DataType(fields[i], encodingChars, false);
          else if (i==17)
            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) tAdverseReactionType.Add(new CWE_DataType(rep, encodingChars, false));
          else if (i==18)
            bpTransfusionInterruptedReason=new CWE_DataType(fields[i], encodingChars, false);
        }
      }
      // Assigned outside the loop, so the array replaces any earlier value even when it has zero
      // items.
      bpAdverseReactionType=tAdverseReactionType.ToArray();
    }

    /// <summary>
    /// segStr holds the finished text and sb holds separators for absent fields until a present
    /// field flushes them together with its own value. Separators still pending at the end are
    /// never added, so trailing empty fields are left off.
    /// </summary>
    protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder segStr=new StringBuilder();
      StringBuilder sb=new StringBuilder();
      char fs=fieldSeperator;

      // The header already ends with a separator, which is why the first field is appended without
      // one.
      segStr.Append("BTX"+fs);

      // When the first field is null nothing is written here, and the leading separator of the
      // next present field keeps the positions right.
      if (setIdBtx!=null)
      {
        sb.Append(setIdBtx.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      // From here an absent field only adds a separator to sb and does not touch segStr.
      if (bcDonationId!=null)
      {
        sb.Append(fs);
        sb.Append(bcDonationId.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (bcComponent!=null)
      {
        sb.Append(fs);
        sb.Append(bcComponent.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // With only the first field "1" and blood group "O" set, the two absent fields before it
      // leave "||" pending, the blood group adds "|O", and the text becomes "BTX|1|||O".
      if (bcBloodGroup!=null)
      {
        sb.Append(fs);
        sb.Append(bcBloodGroup.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (cpCommercialProduct!=null)
      {
        sb.Append(fs);
        sb.Append(cpCommercialProduct.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (cpManufacturer!=null)
      {
        sb.Append(fs);
        sb.Append(cpManufacturer.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (cpLotNumber!=null)
      {
        sb.Append(fs);
        sb.Append(cpLotNumber.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // Unlike the fields before it, an absent quantity flushes its separator at once; in the
      // example above, with nothing set after the blood group, this gives "BTX|1|||O||||".
      if (bpQuantity!=null)
      {
        sb.Append(fs);
        sb.Append(bpQuantity.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      if (bpAmount!=null)
      {
        sb.Append(fs);
        sb.Append(bpAmount.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (bpUnits!=null)
      {
        sb.Append(fs);
        sb.Append(bpUnits.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // An absent disposition status, message status or status time also flushes its separator at
      // once. With none of the later fields set, the text therefore still reaches the status-time
      // position.
      if (bpTransfusionDispositionStatus!=null)
      {
        sb.Append(fs);
        sb.Append(bpTransfusionDispositionStatus.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      if (bpMessageStatus!=null)
      {
        sb.Append(fs);
        sb.Append(bpMessageStatus.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      if (bpDateTimeOfStatus!=null)
      {
        sb.Append(fs);
        sb.Append(bpDateTimeOfStatus.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      // From here on, absent fields only add pending separators again, and these are dropped if no
      // later field is present.
      if (bpTransfusionAdministrator!=null)
      {
        sb.Append(fs);
        sb.Append(bpTransfusionAdministrator.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (bpTransfusionVerifier!=null)
      {
        sb.Append(fs);
        sb.Append(bpTransfusionVerifier.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (bpTransfusionStartDateTimeOfStatus!=null)
      {
        sb.Append(fs);
        sb.Append(bpTransfusionStartDateTimeOfStatus.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (bpTransfusionEndDateTimeOfStatus!=null)
      {
        sb.Append(fs);
        sb.Append(bpTransfusionEndDateTimeOfStatus.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // A null or empty array counts as absent; otherwise this field's separator, along with
      // anything pending, is flushed before the repeats are joined.
      if (bpAdverseReactionType!=null&&bpAdverseReactionType.Count()!=0)
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
        // sb was emptied just above, so a non-zero length means an item has already been written
        // and the repeat character encodingChars[REPETITION_SEPERATOR] is needed first.
        foreach (CWE_DataType item in bpAdverseReactionType)
        {
          if (sb.Length!=0)
            sb.Append(encodingChars[REPETITION_SEPERATOR]);
          sb.Append(item.ToString(encodingChars, false));
        }
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // On the absent branch this separator is never flushed, since the method returns segStr
      // without sb.
      if (bpTransfusionInterruptedReason!=null)
      {
        sb.Append(fs);
        sb.Append(bpTransfusionInterruptedReason.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      return segStr.ToString();
    }
  }
}
