using UnityEngine;

// the bank-transfer (chuyen khoan) popup of DoiThuong; item_id is the item the player asked for
public class ChuyenKhoanScript : PelviRexPopup<ChuyenKhoanScript>
{
    public static int item_id;
    public UIInput tfChuTaiKhoan;
    public UIInput tfSoTaiKhoan;
    public UIInput tfNganHang;
    public UIInput tfChiNhanh;
    public UIInput tfDienThoai;

    // its send button: the account typed in and the chosen item; the server answers DoiThuong (CashoutPlugin 500)
    public void clickXacNhan()
    {
        PelviRexLoadView.instance.showLoading();
        GameObject.Find("PelviRexSocket").GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.chuyenKhoan(tfChuTaiKhoan.value, tfSoTaiKhoan.value, tfNganHang.value, tfChiNhanh.value, tfDienThoai.value, item_id));
    }
}
