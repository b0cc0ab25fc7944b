namespace CLUCommand
{
	//機器の種類を表すEnum型
	public enum DeviceKindEnum
	{
		/// <summary>
		/// Listed first, so it is 0, the value of an unset field.
		/// </summary>
		UNIDENTIFIED ,
		ZN_CTC11,//CTC
		ZN_DCC11 //DCC
	}
}
