/*
 * Holds the protocol constants (message codes, field lengths, byte offsets and segment codes) plus
 * a shared Instance that carries settable options and the series lookup tables. Segment handling
 * is a chain: DecodeMarketSegment folds raw exchange future and option codes onto converted
 * segment ids. MTMarketSegmentId then compacts a converted id to 1 through 20, or 0 when it has no
 * case. ENCODE and DECODE pack that compact id and a token into one int using nTokenMultiplier.
 * MarketSegmentId turns a compact id back into the converted id, and GetSeries turns a series
 * string into its number through Instance's hashtables.
 */
using System;

namespace Business.Store
{
	public class BusinessConstant
	{
		/// <summary>
		/// Instance is a static field that is not readonly, and the constructor is public, so other
		/// objects of this class can exist alongside it. GetSeries always reads Instance's tables,
		/// whichever object it is called on.
		/// </summary>
		public static BusinessConstant Instance = new BusinessConstant();
			
		public BusinessConstant()
		{
			
		}

		public const char NULL_CHAR = '\0';
		public const char PIPE_CHAR = '|';
		/// <summary>
		/// These are the choices for nTokenMultiplier. ENCODE defaults to the one-crore value,
		/// 10,000,000, which gives each compact segment id its own block of ten million encoded
		/// values.
		/// </summary>
		public const int TOKEN_PRICE_MULTIPLIER_HUNDRED		= 100;			
		public const int TOKEN_PRICE_MULTIPLIER_TENTHOUSAND	= 10000;			
		public const int TOKEN_PRICE_MULTIPLIER_ONE_CRORE	= 10000000;		

		/// <summary>
		/// Unlike the const members, these settings are instance fields, so a value set on Instance
		/// is not seen by another object created with the public constructor.
		/// </summary>
		public bool OMS_VIRSION_IOB = false;
		public bool ENABLE_PRICEFACTOR = false;
		public bool ISRational = false;
		public bool COMPRESSION_USE_STATICINSTANCE = false;
		public bool LOG_ENABLE_TOFILE = true;
		public bool RECONNECT_ENABLE = true;

		/// <summary>
		/// These counts default to 30 and can be changed per instance. The response data counts are
		/// consts with the same value and cannot be changed.
		/// </summary>
		public int TOP_GAINERS_PRICE_PERCENT_COUNT		= 30;			
		public int TOP_LOSERS_PRICE_PERCENT_COUNT		= 30;			
		public int TOP_GAINERS_VOLUME_COUNT				= 30;			
		public int TOP_GAINERS_VALUE_COUNT				= 30;			

		public int PRICE_PERCENT_PRECISION				= 4;
		public int ENABLE_IRD_CHANGES					= 10;
		public int COMPRESSION_ALGORITHM				= 1;
		public int COMPRESSION_XCEED_COMPSRCSIZE		= 8192;
		public int COMPRESSION_XCEED_DCOMPSRCSIZE		= 8192;

		public const int TOPGAINERSLOOSERS_RESPONSE_DATA_COUNT		= 30;		
		public const int MOSTACTIVESEC_RESPONSE_DATA_COUNT			= 30;		


		public const int TOPGAINERSLOOSERS_RESPONSE_DATA_SIZE	    =  25;		
		public const int MOSTACTIVESECURITY_RESPONSE_DATA_SIZE		=  24;		

		public const int TOPGAINERSLOOSER_RESPONSE_HEADER_SIZE	=	33;		
		public const int MOSTACTIVESECURITY_RESPONSE_HEADER_SIZE=	33;		

		
		
		//When user requests data, he will fist receive the information about
		//the number of response data packets he will recieve. This is indicated
		//using the spare 4 bit in the response header

		public const int TOPGAINERSLOOSER_RESPONSE_HEADER_COUNT_BIT_POSITION	= 28;		
		/// <summary>
		/// The four spare bits start at position 28, so the count sits in bits 28 to 31 and can
		/// range from 0 to 15.
		/// </summary>
		public const int MOSTACTIVESECURITY_RESPONSE_HEADER_COUNT_BIT_POSITION = 28;		
		
	
		public string STP_INSTRUMENT_ID = "stp_GetInstrumentID";
		public string STP_INSTRUMENT_MASTER = "stp_GetInstrumentBroadCastMaster";

		public const int OFFSET_MESSAGEHEADER_OLDSIZE = 24;
		public const int OFFSET_MESSAGEHEADER_NEWSIZE = 26;
		public const int OFFSET_MESSAGEHEADER_DIFF_SIZE = 2; // NEWSIZE - OLDSIZE;
			
		public const int ARRAY_INDEX_BASE = 0;

		public const int OFFSET_MBOMBPRESPONSE_INCRE_SEGMENTID	= 11;
	
		/// <summary>
		/// The increment offsets also differ by 2, the same gap as OFFSET_MESSAGEHEADER_DIFF_SIZE
		/// between the new and old header sizes.
		/// </summary>
		public const int OFFSET_MESSAGEHEADER_INCRE_NEWSIZE = 15;
		public const int OFFSET_MESSAGEHEADER_INCRE_OLDSIZE = 13;
		
		/// <summary>
		/// These are ten consecutive codes, 81 to 90, listed in the same order as the _STR
		/// constants below. GetSeries does not read them; it looks series up in the hashtables
		/// instead.
		/// </summary>
		public const short BSE_SERIES_A	 = 81;
		public const short BSE_SERIES_B	 = 82;
		public const short BSE_SERIES_EQ = 83;
		public const short BSE_SERIES_F	 = 84;
		public const short BSE_SERIES_G	 = 85;
		public const short BSE_SERIES_R	 = 86;
		public const short BSE_SERIES_S	 = 87;
		public const short BSE_SERIES_T	 = 88;
		public const short BSE_SERIES_TS = 89;
		public const short BSE_SERIES_Z	 = 90;

		public const string BSE_SERIES_A_STR	= "A";
		public const string BSE_SERIES_B_STR	= "B";
		public const string BSE_SERIES_EQ_STR	= "EQ";
		public const string BSE_SERIES_F_STR	= "F";
		public const string BSE_SERIES_G_STR	= "G";
		public const string BSE_SERIES_R_STR	= "R";
		public const string BSE_SERIES_S_STR	= "S";
		public const string BSE_SERIES_T_STR	= "T";
		public const string BSE_SERIES_TS_STR	= "TS";
		public const string BSE_SERIES_Z_STR	= "Z";
		

		public const int     MARKET_TYPE_CASH					= 1;					
		public const int     MARKET_TYPE_FUT					= 2;					
		public const int     MARKET_TYPE_OPT					= 3;					

		/// <summary>
		/// These are raw exchange segment codes. DecodeMarketSegment folds each future and option
		/// pair onto one converted id, so 22 becomes 2 and 4962 becomes 4096. Codes without a case
		/// there, such as 1, 8 and 512, come back unchanged, and they already equal the matching
		/// converted ids.
		/// </summary>
		public const int     NSE_EQUITY_CASH_MARKET_SEGMENT_CODE	= 1;
		public const int     BSE_EQUITY_CASH_MARKET_SEGMENT_CODE	= 8;
		public const int     MSE_EQUITY_CASH_MARKET_SEGMENT_CODE	= 512;
		public const int     NSE_DERV_FUTURE_MARKET_SEGMENT_CODE	= 21;
		public const int     NSE_DERV_OPTION_MARKET_SEGMENT_CODE	= 22;
		public const int     BSE_DERV_FUTURE_MARKET_SEGMENT_CODE	= 41;
		public const int     BSE_DERV_OPTION_MARKET_SEGMENT_CODE	= 42;
		public const int     MSE_DERV_FUTURE_MARKET_SEGMENT_CODE	= 4961;
		public const int     MSE_DERV_OPTION_MARKET_SEGMENT_CODE	= 4962;
        /// <summary>
        /// The values 1024 and 2048 equal the converted currency future ids, so DecodeMarketSegment
        /// returns them unchanged. Their option partners, 10241 and 20481, fold down onto them.
        /// </summary>
        public const int MCXSX_CURR_FUTURE_MARKET_SEGMENT_CODE = 1024;
		public const int MCXSX_CURR_OPTION_MARKET_SEGMENT_CODE = 10241;
		public const int NSE_CURR_FUTURE_MARKET_SEGMENT_CODE = 2048;
		public const int NSE_CURR_OPTION_MARKET_SEGMENT_CODE = 20481;
		
		//Converted Market Segment Id
		public const int     NSE_EQUITY_MARKET_SEGMENT_ID			=   1;
		public const int     NSE_DERIVATIVES_MARKET_SEGMENT_ID		=   2;
		public const int     BSE_DERV_MARKET_SEGMENT_ID				=   4;
		public const int     BSE_EQUITY_MARKET_SEGMENT_ID			=   8;
		public const int     MCX_FUTURES_SEGMENT_ID					=   16;
		public const int     MCX_SPOT_SEGMENT_ID					=   32;
		public const int     NCDEX_FAO_SEGMENT_ID					=   64;
		public const int     NCDEX_SPOT_SEGMENT_ID					=   128;
		public const int     NSEL_SPOT_SEGMENT_ID					=   256;
		public const int     NSEL_SPOT_UNDERLYING_SEGMENT_ID		=   257;
		public const int     MCXSX_CURRENCY_FUTURES_SEGMENT_ID		=   1024;
		public const int     MCXSX_CURRENCY_SPOT_SEGMENT_ID			=   1025;
		public const int	 MCXSX_EQUITY_MARKET_SEGMENT_ID			=   512;
		public const int     MCXSX_DERV_MARKET_SEGMENT_ID			=   4096;	
		public const int	 MCXSX_UNDERLYING_SEGMENT_ID			=   513;
		public const int	 DSE_EQUITY_MARKET_SEGMENT_ID			=   8192;       
		/// <summary>
		/// The DSE underlying, DSE derivatives and NMCE underlying ids (8193, 8194 and 16385) have
		/// no case in MTMarketSegmentId. They compact to 0, so ENCODE leaves their tokens
		/// unchanged.
		/// </summary>
		public const int	 DSE_UNDERLYING_SEGMENT_ID				=   8193;       
		public const int	 DSE_DERV_MARKET_SEGMENT_ID				=   8194;       
		public const int     NMCE_FUTURES_MARKET_SEGMENT_ID			=   16384;      
		public const int     NMCE_UNDERLYING_SEGMENT_ID				=   16385;      
		public const int     NSE_CURRENCY_FUTURE_SEGMENT_ID			=   2048;
		public const int     NSE_CURRENCY_SPOT_SEGMENT_ID			=   2049;
		
	
		/// <summary>
		/// Because these are declared as short, every value here has to stay at or below 32767; the
		/// largest, 15000, fits.
		/// </summary>
		public const short	MEMBER_ID_LENGTH				= 5;						
        public const short CORPORATE_ACTION_INDICATOR_LEN		=	4;			
        public const short BROKERID_LEN					=	5;						
        public const short TYPEOFPACKING_RESPONSE_LEN		=	255;					
        public const short ACTIONCODE_LEN					=	3;					
        public const short DEALERID_LEN					=	15;					
        public const short IPADDRESS_LEN					=	32;					
        public const short PASSWORD_LENGTH				=	8;						
        public const short MAX_VERSION_NO_LENGTH			=	100;					
        public const short SBS_ID_LEN						=	15;					
        public const short CTCLID_LEN						=	6;						
        public const short RESERVED1_LEN					= 	24;					
        public const short RESERVED2_LEN					= 	4;						
        public const short CREDITRATE_LEN					=	17;					
        public const short INT_SECDES_LEN					=	31;					
        public const short ASSETINSTR_LEN					=	25;					
        public const short ASSETNAME_LEN					=	10;					
        public const short INT_REMARK_LEN					=	31;					
        public const short ISIN_CODE_SIZE					=	13;					
        public const short PRICE_QUOT_UNIT_LEN				=	20;					
        public const short QTY_UNIT_LEN					=	20;						
        public const short NAME_LEN						=	15;						
        public const short BROKERNAME_LEN					=	40;					
        public const short DB_PASSWORD_LEN				=	13;						
        public const short DB_USER_NAME_LEN				=	13;						
        public const short MAX_DATABASE_TYPE_LENGTH		=	100;					
        public const short MAX_ERROR_STRING_LENGTH		=	500;					
        public const short MAX_ADMIN_MESSAGE_REPLY_LENGTH	=	15000;				
        public const short MESSAGE_HEADER_LENGTH			=	21;					
        public const short MESSAGE_BESTFIVEREQUESTDATA_SIZE =	9;					
        public const short MAX_ADMIN_MESSAGE_LENGTH		=	2047;					
        public const short MAX_TAG_BROADCAST_SERVER_MESSAGE_LENGTH = 2047;			
        public const short MAX_MESSAGE_STRING_LENGTH		=	239;				

		public const short	MARKET_SEGMENT_ID_BSE_EQ			=	8;			//BSE			
		public const short  MARKET_SEGMENT_ID_NSE_EQ			=	1;			//NSE			
		public const short  MARKET_SEGMENT_ID_NSE_DERV          =   2;			//NSE			
		/// <summary>
		/// The value 4096 equals MCXSX_DERV_MARKET_SEGMENT_ID, so MTMarketSegmentId compacts this
		/// id to 15.
		/// </summary>
		public const short  MARKET_SEGMENT_ID_NSX_CURRENCY_FUTURES =   4096;	//MCXSX			
		public const short  MARKET_SEGMENT_ID_NCDEX_FAO				=   64;			//NCDEX			
		/// <summary>
		/// AUCTION_ORDER and AUCTION_INFO_PRESENT share the value 7, so a comparison against one
		/// also matches the other.
		/// </summary>
		public const short AUCTION_ORDER	= 7;				
		public const short AUCTION_INFO_PRESENT = 7;				
		

		public const int UMC_STR_LEN = 30;

		public const int RESERVED_STR_LEN = 32;


		/// <summary>
		/// The value 21 equals MESSAGE_HEADER_LENGTH, and the instrument id offset sits 2 bytes
		/// further on.
		/// </summary>
		public const int OFFSET_MARKET_TODAT_REQUEST_REPORTS_ID	= 21;		
		public const int OFFSET_MARKET_TODAY_REQUEST_INSTRUMENT_ID	= 23;		
	
		
		
		public const int MSG_CODE_CLIENT_LOGON_RESPONSE = 30006;			
		
		public const int MSG_CODE_UDPALIVE_REQUEST = -10002;			
		
		public const int MSG_CODE_BEST_FIVE_SUBSCRIBE = 30022;				
		public const int MSG_CODE_BEST_FIVE_UNSUBSCRIBE = 30023;				
		
		public const int MSG_CODE_TOUCHLINE_SUBSCRIBE = 30020;				
		public const int MSG_CODE_TOUCHLINE_UNSUBSCRIBE = 30021;				
		
		public const int MSG_CODE_MULTIPLE_BEST_FIVE_SUBSCRIBE = 30098;			
		public const int MSG_CODE_MULTIPLE_BEST_FIVE_UNSUBSCRIBE = 30099;			
		
		public const int MSG_CODE_NEW_MULTIPLE_BEST_FIVE_SUBSCRIBE = 30100;			
		public const int MSG_CODE_NEW_MULTIPLE_BEST_FIVE_UNSUBSCRIBE = 30101;			
		
		public const int MSG_CODE_MULTIPLE_TOUCHLINE_SUBSCRIBE = 30024;			
		public const int MSG_CODE_MULTIPLE_TOUCHLINE_UNSUBSCRIBE = 30025;			
		
		/// <summary>
		/// The value 30052 is also used by MOSTACTIVESEC_BYVALUE_TOP10_FOR_BSE_ADD_REQUEST. A
		/// switch cannot list both as case labels, and a received 30052 alone cannot tell the two
		/// apart.
		/// </summary>
		public const int MSG_CODE_NEWS_UPDATE = 30052;				
		
		public const int MSG_CODE_MARKET_REPORTS_SUBSCRIBE = 30103;			
		public const int MSG_CODE_MARKET_REPORTS_UNSUBSCRIBE = 30104;			
		
		/// <summary>
		/// The value 31094 is shared with MSG_CODE_BCAST_MCX_FUTURES, so the same limits on
		/// switches and on telling the two apart apply.
		/// </summary>
		public const int MSG_CODE_SBS_CONNECTION_INFO = 31094;				
		
		public const int MSG_CODE_DYNAMIC_TYPE_OF_PACKING_CHANGE = 31250;		
		
		public const int MSG_CODE_HEART_BEAT = -10001;				
		
		public const int MSG_CODE_ADD_ALL_SCRIPS_TO_PROFILE = 30011;			
		
		public const int MSG_CODE_DELETE_ALL_SCRIPS_FROM_PROFILE = 30002;		
		
		public const int MSG_CODE_DISCONNECTION_FROM_CLIENT = -10101;	
		
		public const int MSG_CODE_BCAST_AUCTION_INQUIRY = 6582;				
		
		public const int MSG_CODE_DOWNLOAD_BHAVCOPY_REQUEST	= 30012;		
		
		//Dynamic Broadcast			
		public const int MSG_CODE_BCAST_BSE_EQUITY = 31075;			
		
		public const int MSG_CODE_BCAST_NSE_DERIVATIVES = 31074;		
		
		public const int MSG_CODE_BCAST_MBO_MBP_TOUCHLINE =  31013;			
		
		public const int MSG_CODE_BCAST_NSE_EQUITY			= 31073;
		
		public const int MSG_CODE_BCAST_MCX_FUTURES			= 31094;
		
		/// <summary>
		/// DynamicField picks its close-price offset from these four _DYN codes only. For any other
		/// code the offset stays 0, and decoding starts at the first byte of the packet.
		/// </summary>
		public const int MSG_CODE_BCAST_NSE_EQUITY_DYN		= 32504;
		
		public const int MSG_CODE_BCAST_NSE_DERIVATIVES_DYN	= 32505;
		
		public const int MSG_CODE_BCAST_BSE_EQUITY_DYN		= 32506;
		
		public const int MSG_CODE_BCAST_MCX_FUTURES_DYN		= 32507;
			
		public const int MSG_CODE_BCAST_MSG_STRING			= 6501;
		
		public const int MSGCODE_MARKETDOWNLOAD_REQUEST		= 31005;							
			
		//Only MBP Records array count
		public const short MAX_BCAST_ONLY_MBP_RECORDS = 2;
		
		//MBP + BUY/SELL record array count
		public const short MAX_BCAST_MBP_BUYSELL_RECORDS = 5;
		
		//Index Name length is 20 Characters + 1 char Null terminator
		public const short MAX_INDEX_NAME_LENGTH    =   21;

		public const int MSG_USERWISE_LOGON_LOGOFF_RESPONSE	= 179;		
		/// <summary>
		/// The non-BSE block runs from 30026 to 30043: twelve add and delete requests, then six add
		/// responses, with no delete responses. The BSE block repeats that layout from 30044 to
		/// 30061.
		/// </summary>
		public const int MOSTACTIVESEC_BYVOLUME_WITH_FILTER_ADD_REQUEST		=	30026;		
		public const int MOSTACTIVESEC_BYVOLUME_WITHOUT_FILTER_ADD_REQUEST		=	30027;	
		public const int MOSTACTIVESEC_BYVOLUME_TOP10_ADD_REQUEST				=	30028;	
		public const int MOSTACTIVESEC_BYVOLUME_WITH_FILTER_DELETE_REQUEST		=	30029;	
		public const int MOSTACTIVESEC_BYVOLUME_WITHOUT_FILTER_DELETE_REQUEST	=	30030;	
		public const int MOSTACTIVESEC_BYVOLUME_TOP10_DELETE_REQUEST				=	30031;	
		public const int MOSTACTIVESEC_BYVALUE_WITH_FILTER_ADD_REQUEST			=	30032;	
		public const int MOSTACTIVESEC_BYVALUE_WITHOUT_FILTER_ADD_REQUEST		=	30033;	
		public const int MOSTACTIVESEC_BYVALUE_TOP10_ADD_REQUEST				=	30034;	
		public const int MOSTACTIVESEC_BYVALUE_WITH_FILTER_DELETE_REQUEST		=	30035;	
		public const int MOSTACTIVESEC_BYVALUE_WITHOUT_FILTER_DELETE_REQUEST	=	30036;	
		public const int MOSTACTIVESEC_BYVALUE_TOP10_DELETE_REQUEST				=	30037;	
		public const int MOSTACTIVESEC_BYVOLUME_WITH_FILTER_ADD_RESPONSE		=	30038;	
		public const int MOSTACTIVESEC_BYVOLUME_WITHOUT_FILTER_ADD_RESPONSE	=	30039;	
		public const int MOSTACTIVESEC_BYVOLUME_TOP10_ADD_RESPONSE				=	30040;	
		public const int MOSTACTIVESEC_BYVALUE_WITH_FILTER_ADD_RESPONSE		=	30041;	
		public const int MOSTACTIVESEC_BYVALUE_WITHOUT_FILTER_ADD_RESPONSE		=	30042;	
		public const int MOSTACTIVESEC_BYVALUE_TOP10_ADD_RESPONSE				=	30043;	
		public const int MOSTACTIVESEC_BYVOLUME_WITH_FILTER_FOR_BSE_ADD_REQUEST			=	30044;	
		public const int MOSTACTIVESEC_BYVOLUME_WITHOUT_FILTER_FOR_BSE_ADD_REQUEST		=	30045;	
		public const int MOSTACTIVESEC_BYVOLUME_TOP10_FOR_BSE_ADD_REQUEST				=	30046;	
		public const int MOSTACTIVESEC_BYVOLUME_WITH_FILTER_FOR_BSE_DELETE_REQUEST		=	30047;	
		public const int MOSTACTIVESEC_BYVOLUME_WITHOUT_FILTER_FOR_BSE_DELETE_REQUEST  	=	30048;	
		public const int MOSTACTIVESEC_BYVOLUME_TOP10_FOR_BSE_DELETE_REQUEST			=	30049;	
		public const int MOSTACTIVESEC_BYVALUE_WITH_FILTER_FOR_BSE_ADD_REQUEST			=	30050;	
		public const int MOSTACTIVESEC_BYVALUE_WITHOUT_FILTER_FOR_BSE_ADD_REQUEST		=	30051;	
		public const int MOSTACTIVESEC_BYVALUE_TOP10_FOR_BSE_ADD_REQUEST				=	30052;	
		public const int MOSTACTIVESEC_BYVALUE_WITH_FILTER_FOR_BSE_DELETE_REQUEST		=	30053;	
		public const int MOSTACTIVESEC_BYVALUE_WITHOUT_FILTER_FOR_BSE_DELETE_REQUEST	=	30054;	
		public const int MOSTACTIVESEC_BYVALUE_TOP10_FOR_BSE_DELETE_REQUEST				=	30055;	
		public const int MOSTACTIVESEC_BYVOLUME_WITH_FILTER_FOR_BSE_ADD_RESPONSE		=	30056;	
		public const int MOSTACTIVESEC_BYVOLUME_WITHOUT_FILTER_FOR_BSE_ADD_RESPONSE		=	30057;	
		public const int MOSTACTIVESEC_BYVOLUME_TOP10_FOR_BSE_ADD_RESPONSE				=	30058;	
		public const int MOSTACTIVESEC_BYVALUE_WITH_FILTER_FOR_BSE_ADD_RESPONSE		=	30059;	
		public const int MOSTACTIVESEC_BYVALUE_WITHOUT_FILTER_FOR_BSE_ADD_RESPONSE		=	30060;	
		public const int MOSTACTIVESEC_BYVALUE_TOP10_FOR_BSE_ADD_RESPONSE				=	30061;	
		
		/// <summary>
		/// This block follows the same layout as the most-active codes. Twelve requests run from
		/// 30062 to 30073 and six add responses from 30074 to 30079, then the BSE set fills 30080
		/// to 30097. The multiple best-five codes continue from 30098.
		/// </summary>
		public const int TOPGNLS_GAINERS_WITH_FILTER_ADD_REQUEST		=	30062;	
		public const int TOPGNLS_GAINERS_WITHOUT_FILTER_ADD_REQUEST	=	30063;			
		public const int TOPGNLS_GAINERS_TOP10_ADD_REQUEST				=	30064;			
		public const int TOPGNLS_GAINERS_WITH_FILTER_DELETE_REQUEST	=	30065;			
		public const int TOPGNLS_GAINERS_WITHOUT_FILTER_DELETE_REQUEST	=	30066;			
		public const int TOPGNLS_GAINERS_TOP10_DELETE_REQUEST			=	30067;			
		public const int TOPGNLS_LOSERS_WITH_FILTER_ADD_REQUEST		=	30068;			
		public const int TOPGNLS_LOSERS_WITHOUT_FILTER_ADD_REQUEST		=	30069;			
		public const int TOPGNLS_LOSERS_TOP10_ADD_REQUEST				=	30070;			
		public const int TOPGNLS_LOSERS_WITH_FILTER_DELETE_REQUEST		=	30071;			
		public const int TOPGNLS_LOSERS_WITHOUT_FILTER_DELETE_REQUEST	=	30072;			
		public const int TOPGNLS_LOSERS_TOP10_DELETE_REQUEST			=	30073;			
		public const int TOPGNLS_GAINERS_WITH_FILTER_ADD_RESPONSE		=	30074;			
		public const int TOPGNLS_GAINERS_WITHOUT_FILTER_ADD_RESPONSE	=	30075;			
		public const int TOPGNLS_GAINERS_TOP10_ADD_RESPONSE			=	30076;			
		public const int TOPGNLS_LOSERS_WITH_FILTER_ADD_RESPONSE		=	30077;			
		public const int TOPGNLS_LOSERS_WITHOUT_FILTER_ADD_RESPONSE	=	30078;			
		public const int TOPGNLS_LOSERS_TOP10_ADD_RESPONSE				=	30079;			
		public const int TOPGNLS_GAINERS_WITH_FILTER_FOR_BSE_ADD_REQUEST	=	30080;	
		public const int TOPGNLS_GAINERS_WITHOUT_FILTER_FOR_BSE_ADD_REQUEST	=	30081;	
		public const int TOPGNLS_GAINERS_TOP10_FOR_BSE_ADD_REQUEST				=	30082;	
		public const int TOPGNLS_GAINERS_WITH_FILTER_FOR_BSE_DELETE_REQUEST	=	30083;	
		public const int TOPGNLS_GAINERS_WITHOUT_FILTER_FOR_BSE_DELETE_REQUEST	=	30084;	
		public const int TOPGNLS_GAINERS_TOP10_FOR_BSE_DELETE_REQUEST			=	30085;	
		public const int TOPGNLS_LOSERS_WITH_FILTER_FOR_BSE_ADD_REQUEST		=	30086;	
		public const int TOPGNLS_LOSERS_WITHOUT_FILTER_FOR_BSE_ADD_REQUEST		=	30087;	
		public const int TOPGNLS_LOSERS_TOP10_FOR_BSE_ADD_REQUEST				=	30088;	
		public const int TOPGNLS_LOSERS_WITH_FILTER_FOR_BSE_DELETE_REQUEST		=	30089;	
		public const int TOPGNLS_LOSERS_WITHOUT_FILTER_FOR_BSE_DELETE_REQUEST	=	30090;	
		public const int TOPGNLS_LOSERS_TOP10_FOR_BSE_DELETE_REQUEST			=	30091;	
		public const int TOPGNLS_GAINERS_WITH_FILTER_FOR_BSE_ADD_RESPONSE		=	30092;	
		public const int TOPGNLS_GAINERS_WITHOUT_FILTER_FOR_BSE_ADD_RESPONSE	=	30093;	
		public const int TOPGNLS_GAINERS_TOP10_FOR_BSE_ADD_RESPONSE			=	30094;	
		public const int TOPGNLS_LOSERS_WITH_FILTER_FOR_BSE_ADD_RESPONSE		=	30095;	
		public const int TOPGNLS_LOSERS_WITHOUT_FILTER_FOR_BSE_ADD_RESPONSE	=	30096;	
		public const int TOPGNLS_LOSERS_TOP10_FOR_BSE_ADD_RESPONSE				=	30097;	

		public System.Collections.Hashtable BSEToken_Series = new System.Collections.Hashtable();
		/// <summary>
		/// GetSeries looks up a trimmed series string in these tables and converts the hit with
		/// Convert.ToInt16. A missing key gives null, which converts to 0.
		/// </summary>
		public System.Collections.Hashtable BSESeriesIndex = new System.Collections.Hashtable();
		
		public System.Collections.Hashtable NSEToken_Series = new System.Collections.Hashtable();
		public System.Collections.Hashtable NSESeriesIndex = new System.Collections.Hashtable();


		/// <summary>
		/// Compacts a converted segment id into the range 1 to 20 so ENCODE can multiply it into a
		/// token. Raw exchange codes such as 21 or 4961 have no case here and return 0, so they
		/// need DecodeMarketSegment first. The literal 4097 has no named constant and maps to 16.
		/// </summary>
		public int MTMarketSegmentId(int nMarketSegment)
		{
			switch(nMarketSegment)
			{
				case NMCE_FUTURES_MARKET_SEGMENT_ID: return 17;	
				case 4097:				return 16;								
				case MCXSX_DERV_MARKET_SEGMENT_ID:			return 15;								
				case NSE_CURRENCY_FUTURE_SEGMENT_ID:			return 14;								
				case MCXSX_CURRENCY_FUTURES_SEGMENT_ID:			return 13;								
				case MCXSX_UNDERLYING_SEGMENT_ID:			return 12;								
				case MCXSX_EQUITY_MARKET_SEGMENT_ID:			return 11;								
				case NSEL_SPOT_UNDERLYING_SEGMENT_ID:			return 10;								
				case NSEL_SPOT_SEGMENT_ID:				return 9;								
				case NCDEX_SPOT_SEGMENT_ID:				return 8;								
				case NCDEX_FAO_SEGMENT_ID:				return 7;								
				case MCX_SPOT_SEGMENT_ID:				return 6;								
				case MCX_FUTURES_SEGMENT_ID:				return 5;								
				case BSE_EQUITY_MARKET_SEGMENT_ID:			return 4;								
				case BSE_DERV_MARKET_SEGMENT_ID:			return 3;								
				case NSE_DERIVATIVES_MARKET_SEGMENT_ID:			return 2;								
				case NSE_EQUITY_MARKET_SEGMENT_ID:			return 1;								
				case DSE_EQUITY_MARKET_SEGMENT_ID:			return 18;	
				case NSE_CURRENCY_SPOT_SEGMENT_ID:			return 20;								
				case MCXSX_CURRENCY_SPOT_SEGMENT_ID:			return 19;								
				default:				return 0;
			}
		}

		
		
		
		
		
		/// <summary>
		/// This is the exact inverse of MTMarketSegmentId for all twenty compact ids; for example,
		/// 14 goes back to 2048. Any other input, including 0, returns 0.
		/// </summary>
		public int MarketSegmentId(int nConvertedMarketSegmentId)
		{
	
			switch(nConvertedMarketSegmentId)
			{
				case 20:	return NSE_CURRENCY_SPOT_SEGMENT_ID;
				case 19:	return MCXSX_CURRENCY_SPOT_SEGMENT_ID;
				case 18:	return DSE_EQUITY_MARKET_SEGMENT_ID;
				case 17:	return NMCE_FUTURES_MARKET_SEGMENT_ID;
				case 16:	return 4097;
				case 15:	return MCXSX_DERV_MARKET_SEGMENT_ID;
				case 14:	return NSE_CURRENCY_FUTURE_SEGMENT_ID;
				case 13:	return MCXSX_CURRENCY_FUTURES_SEGMENT_ID;
				case 12:	return MCXSX_UNDERLYING_SEGMENT_ID;
				case 11:	return MCXSX_EQUITY_MARKET_SEGMENT_ID;
				case 10:	return NSEL_SPOT_UNDERLYING_SEGMENT_ID;
				case 9:		return NSEL_SPOT_SEGMENT_ID;
				case 8:		return NCDEX_SPOT_SEGMENT_ID;
				case 7:		return NCDEX_FAO_SEGMENT_ID;
				case 6:		return MCX_SPOT_SEGMENT_ID;
				case 5:		return MCX_FUTURES_SEGMENT_ID;
				case 4:		return BSE_EQUITY_MARKET_SEGMENT_ID;
				case 3:		return BSE_DERV_MARKET_SEGMENT_ID;
				case 2:		return NSE_DERIVATIVES_MARKET_SEGMENT_ID;
				case 1:		return NSE_EQUITY_MARKET_SEGMENT_ID;
				default:
					return 0;
			}
		}

		/// <summary>
		/// This field is public and can be changed, and both ENCODE and DECODE read it. Changing it
		/// between the two calls makes DECODE divide by the wrong block size. Encoded values stay
		/// distinct across segments only while tokens are below it: compact 1 with token 15,000,000
		/// and compact 2 with token 5,000,000 both encode to 25,000,000.
		/// </summary>
		public int nTokenMultiplier = TOKEN_PRICE_MULTIPLIER_ONE_CRORE;

		public int ENCODE(int nMarketSegment, int nToken)
		{
			// For example, NSE derivatives id 2 compacts to 2, so token 35,001 encodes as 2 ×
			// 10,000,000 + 35,001 = 20,035,001. The largest compact id, 20, contributes
			// 200,000,000, leaving room for tokens up to 1,947,483,647 before the sum passes
			// Int32.MaxValue.
			return MTMarketSegmentId(nMarketSegment) * nTokenMultiplier + nToken;
		}

		/// <summary>
		/// Only the future and option code pairs are remapped. Any other value, including an id
		/// that is already converted, comes back unchanged, and since the remapped results also map
		/// to themselves, applying this twice gives the same result.
		/// </summary>
		public int DecodeMarketSegment( int SegmentId )
		{
			int nDecodedSegmentId = SegmentId;

			switch( nDecodedSegmentId )
			{
				case NSE_DERV_FUTURE_MARKET_SEGMENT_CODE:
				case NSE_DERV_OPTION_MARKET_SEGMENT_CODE:
				{
					nDecodedSegmentId = NSE_DERIVATIVES_MARKET_SEGMENT_ID;
					break;
				}
				case BSE_DERV_FUTURE_MARKET_SEGMENT_CODE:
				case BSE_DERV_OPTION_MARKET_SEGMENT_CODE:
				{
					nDecodedSegmentId = BSE_DERV_MARKET_SEGMENT_ID;
					break;
				}
				case MSE_DERV_FUTURE_MARKET_SEGMENT_CODE:
				case MSE_DERV_OPTION_MARKET_SEGMENT_CODE:
				{
					nDecodedSegmentId = MCXSX_DERV_MARKET_SEGMENT_ID;
					break;
				}
				case MCXSX_CURR_FUTURE_MARKET_SEGMENT_CODE:
				case MCXSX_CURR_OPTION_MARKET_SEGMENT_CODE:
				{
					nDecodedSegmentId = MCXSX_CURRENCY_FUTURES_SEGMENT_ID;
					break;
				}	
				case NSE_CURR_FUTURE_MARKET_SEGMENT_CODE:
				case NSE_CURR_OPTION_MARKET_SEGMENT_CODE:
				{
					nDecodedSegmentId = NSE_CURRENCY_FUTURE_SEGMENT_ID;
					break;
				}	
					
			}//switch
			return nDecodedSegmentId;
		}

		/// <summary>
		/// Reverses ENCODE by taking the remainder against compact id times the multiplier. For
		/// 20,035,001 with compact id 2, 20,035,001 % 20,000,000 = 35,001. An unmapped segment
		/// gives compact id 0, and its token, which ENCODE left unchanged, comes back as it is.
		/// </summary>
		public int DECODE(int nMarketSegment, int nToken)
		{
			// The caller must pass the same converted segment id that ENCODE received, since the
			// compact id picks the divisor.
			int nCompactId = MTMarketSegmentId(nMarketSegment);
			return nCompactId == 0 ? nToken : nToken % (nTokenMultiplier * nCompactId);
		}

		/// <summary>
		/// Only converted ids 8 (BSE equity) and 1 (NSE equity) trigger a lookup; every other
		/// segment returns 0 without touching sSeries. For those two ids, a null sSeries throws on
		/// Trim, and trimming lets a padded string match an unpadded key.
		/// </summary>
		public short GetSeries(string sSeries, int SegmentId)
		{
			short nSeries = 0;
			if( SegmentId == BSE_EQUITY_MARKET_SEGMENT_ID )
			{
				// This reads Instance's table, not the table of the object GetSeries was called
				// on.
				nSeries = Convert.ToInt16(Instance.BSESeriesIndex[sSeries.Trim()]);  
			}
			else if( SegmentId == NSE_EQUITY_MARKET_SEGMENT_ID )
			{
				nSeries = Convert.ToInt16(Instance.NSESeriesIndex[sSeries.Trim()]);
			}
			return nSeries;
		}
	}
}
