// the dealer's speech bubble (Xoc Dia): shows what is happening at the table for a few seconds, as TapChat does
public class TapTalk : TapChat {
}
