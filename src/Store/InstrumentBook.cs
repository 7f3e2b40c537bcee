/*
 * Keeps one instrument page per instrument name key in a hash store, built from the first table of
 * a DataSet. Incoming ticks reach their page by resolving the tick's token to an instrument name
 * through the TokenTickStore singleton. Pages must therefore exist, from UpdateInstrumentList,
 * before their ticks arrive, or the ticks are only reported on the console. Key and page lists are
 * read back from the store's item array.
 */
using System;
using System.Data;
using RENBEMEX.OMS.Common;
using RENBEMEX.OMS.DataTypes;
using Business.Interface;

namespace Business.Store
{
    class InstrumentBook : IInstrumentBook
    {
        private IStoreDict m_InstrumentBook;

        public InstrumentBook()
        {
            m_InstrumentBook = StoreFactory.CreateHashStore ( "" , true , typeof (Business.Interface.IInstrumentPage));
        }

        public void UpdateInstrumentList (DataSet dsInstrumentList)
        {
            DataRowCollection rows = dsInstrumentList.Tables[0].Rows;

            IInstrumentPage instrumentPage      ;
            InstrumentNameKey  InsNameKey       ;

            foreach ( DataRow row in rows )
            {
                // Each row's InstrumentID column is read as text and parsed into the key, and the
                // page created for it starts with no ticks.
                InsNameKey = InstrumentNameKey.Parse ( row["InstrumentID"] . ToString() );
			    instrumentPage = new InstrumentPage (InsNameKey);
			    m_InstrumentBook.Add (InsNameKey, instrumentPage );
            }
        }

        public IInstrumentPage GetPage(InstrumentNameKey instrumentNameKey)
        {
            return m_InstrumentBook [ instrumentNameKey ] as IInstrumentPage ;
        }

        public IInstrumentPage GetPage(TokenKey tokenKey)
        {
            // Token and name are linked only in TokenTickStore, so this lookup depends on that
            // store already holding the token.
            InstrumentNameKey instrumentNameKey = TokenTickStore.Instance.GetInstrumentNameKey ( tokenKey ) ;
            return m_InstrumentBook [ instrumentNameKey ] as IInstrumentPage ;
        }

        public void Add ( ITicks ticks )
        {
            try
            {
            	if ( ticks == null )
            		return;
            	// When no page comes back for the tick's token, the tick is dropped and only a
            	// console line records it.
            	IInstrumentPage instrumentPage = GetPage ( ticks.TokenKey ) ;
				if ( instrumentPage != null )
				{
					instrumentPage.Add (ticks);
				}
				else
				{
					Console.WriteLine ( "Could not find page for token : " +  ticks.TokenKey.ToString() ) ;	
				}
            }
            catch ( OMSException ex )
            {
            	Console.WriteLine ( OMSException.Format( ex )) ;
            }
        }

        public InstrumentNameKey[] GetInstrumentNameList()
        {
            // If the store's item list is not an IInstrumentPage array, the cast gives null;
            // otherwise keys come out in the store's item order.
            IInstrumentPage [ ] iPageList = m_InstrumentBook.GetItemList() as IInstrumentPage[] ;
            InstrumentNameKey [] iNList = new InstrumentNameKey [iPageList.Length] ;
            
            for ( int i = 0 ; i < iPageList.Length; i ++ )
            	iNList [i] = iPageList[i].Key ;
            
            return iNList ;
        }

        public IInstrumentPage[] GetInstrumentPages()
        {
        	return m_InstrumentBook.GetItemList ( ) as IInstrumentPage [ ]  ;
        }
    }
}
