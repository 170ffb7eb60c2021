// the bank-transfer (chuyen khoan) popup of DoiThuong; item_id is the item the player asked for
public class ChuyenKhoanScript : PelviRexPopup<ChuyenKhoanScript>
{
    public static int item_id;
}
