/// <summary>
/// Holds one family battle member's details and builds a localized label with the largest whole
/// unit of the elapsed time in ts, followed by the "before" text.
/// </summary>
public class FamilyBattleMemberInfo {
	public int uid;
	public string memberName;
	public int power;
	public bool isOnline;
	public System.TimeSpan ts;
	public bool isInSubmitList;
	
	public string Text {
		get{
			// Years count as 365 days and months as 30, so 400 days gives 1 year and 45 days gives
			// 1 month.
			int y = ts.Days / 365;
			int m = ts.Days / 30;
			if(y>0) {
				return y + TEXT.LABEL("YEAR") + TEXT.LABEL("BEFORE");
			}
			if(m>0) {
				return m + TEXT.LABEL("Month1") + TEXT.LABEL("BEFORE");
			}
			if(ts.Days>0) {
				return ts.Days + TEXT.LABEL("DAYS") + TEXT.LABEL("BEFORE");
			}
			if(ts.Hours>0) {
				return ts.Hours + TEXT.LABEL("HOURS") + TEXT.LABEL("BEFORE");
			}
			if(ts.Minutes>0) {
				return ts.Minutes + TEXT.LABEL("MINUTES") + TEXT.LABEL("BEFORE");
			}
			
			// Any span under one minute, including a negative one, still reads as one minute.
			return "1" + TEXT.LABEL("MINUTES") + TEXT.LABEL("BEFORE");
		}
	}
}
