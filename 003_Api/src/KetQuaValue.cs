/*
 * Plain data holder for one result row, read by KetQua's ketquaValue setter.
 */
using UnityEngine;

public class KetQuaValue
{
	public string userName;
	public string money;
	public int[] arrCard;
	public string toiTrang;
	public string status;
	public string score;
	public int typeSam;
}
