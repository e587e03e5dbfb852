// -<- Fills an FpEnumAdapter with its values (see FpEnumAdapter.Initialize).
public delegate void EnumListInitialization();
