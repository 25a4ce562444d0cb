/*
 * Plain data holder with public fields and no behavior. missions is an untyped ArrayList that
 * stays null until assigned.
 */
using System.Collections;

public class GoodsTempInfo {

    public ushort ItemCode;
    public ushort GoodsCode;
    public string GoodsName;
    public bool IsCash;
    public bool IsUserGoods;
    public uint Value;
    public float Value2;
    public string ContentsID;
    public ushort SortNum;
    public ArrayList missions;
}
