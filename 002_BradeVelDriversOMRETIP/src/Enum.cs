namespace BradeVel.Drivers.OMR_ETIP
{
	/// <summary>
	/// Defines alias
	/// </summary>
	public enum TAG_STATUS : ushort
	{
		/// <summary>
		/// Only SUCCESS is zero. The rest count up from 1 in declaration order, so inserting a
		/// member renumbers every status after it.
		/// </summary>
		SUCCESS = 0,

	    UNINPUT_NAME,
	    INVALID_NAME,
		INVALID_NAME_NJ,
	    NAME_OVERFLLOW,

	    COUNT_OVERFLLOW,
	    SIZE_OVERFLLOW,

	    NOT_EXISTS,
	    ALREADY_EXISTS,

	    UNINPUT_ADDRESS,
	    INVALID_ADDRESS,
	    INVALID_BOOL_ADDRESS,
	    ADDRESS_NOT_ASSIGN,

	    INVALID_ARRAY,
		INVALID_ARRAY_NJ,
	    INVALID_ARRAY_OFFSET,

	    INVALID_VAL_KIND,
	    INVALID_CX_LINK,

	    API_ERROR
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum DATA_TYPE : ushort
	{
	    BOOL = 0,
	    UINT,
	    UDINT,
	    ULINT,
	    UINT_BCD,
	    INT,
	    DINT,
	    LINT,
	    UDINT_BCD,
	    ULINT_BCD,
	    REAL,
	    LREAL,
	    CHANNEL,
	    WORD,
	    DWORD,
	    LWORD,
		STRING,
		NUMBER,
		ALL,
		OMR_ETIP_EN_MODEL_CJ2_COMMENT = 19
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum DATA_TYPE_NJ : ushort
	{
	    /// <summary>
	    /// This list orders shared names differently from DATA_TYPE, e.g. INT is 4 here but 5
	    /// there. Convert between the two enums by name, not by value.
	    /// </summary>
	    BOOL = 0,
	    BYTE,
	    SINT,
	    USINT,
	    INT,
	    UINT,
	    DINT,
	    UDINT,
	    WORD,
	    DWORD,
	    REAL,
	    STRING,
	    LREAL,
	    ALL
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum ACCESS_SIZE : ushort
	{
		/// <summary>
		/// Numbering starts at 1 (BYTE 2, WORD 3, LONG 4, DOUBLE 5), so zero is not a defined size.
		/// </summary>
		BIT = 1,
		BYTE,
		WORD,
		LONG,
		DOUBLE
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum VAL_KIND : ushort
	{
		GLOBAL = 0,
		PUBLIC,
		INPUT,
		OUTPUT,
		/// <summary>
		/// ALL is 255, not the next sequential value, so 4..254 are undefined.
		/// </summary>
		ALL = 0xFF
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum CX_LINK : ushort
	{
		NOT_LINK = 0,
		LINK
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum EDIT_TYPE : ushort
	{
		NONE = 0,
		UPDATED,
		EDITED,
		ORDER_CHANGE
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum CTRL_TYPE : ushort
	{
		ADD = 0,
		EDIT,
		VIEW
	}

	/// <summary>
	/// Defines alias
	/// </summary>
	public enum IMPORT_TYPE : ushort
	{
		ALL = 0,
		NEW_ONLY,
		MATCH_ONLY
	}
}
