/*
 * Builds a form-encoded request body from name and value pairs and sends it as a single blocking
 * POST, returning the reply body as text. Construct it with the target URL, call append once per
 * field, then call execute. The body accumulates in the builder and is never reset, so each field
 * is sent as added.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace Corgi
{
  public class   HttpPost     {



    private StringBuilder      m_stringBuilder         =  null;
    private string             m_strUrl             =   string  .Empty;




    public  HttpPost(string url)
    {
      m_stringBuilder   =   new        StringBuilder         ( );
      m_strUrl          =     url                    ;

  
      UnityEngine.Debug.Log
        (
        "[DeepLink] 1.url : " + m_strUrl
        );
    }


    /// <summary>
    /// Only the value is escaped, so names must already be URL-safe. A null value becomes empty.
    /// Each pair ends with "&amp;": appending "lang"/"en" and then "coupon"/"a b" gives
    /// "lang=en&amp;coupon=a%20b&amp;".
    /// </summary>
    public void                 append                      (
                                           string name                ,
                                           string value                      
                                                          )
    {
      m_stringBuilder
        
        .Append ( name  );
      
      m_stringBuilder
        
        .Append ( "="   );
 
      m_stringBuilder
          
          .Append
          ( 
            value == null ? string.Empty : Uri.EscapeDataString( value )
          );

      m_stringBuilder

          .Append
            (
          "&"        
            );      
    }


    public string               execute                     (  )
    {
      HttpWebRequest                request                     ;
      Stream                        newStream                   ;
      StreamWriter                  streamWriter                ;

      HttpWebResponse               response                    ;
      StreamReader                  streamReader                ;
      string                        strReturn                 ;



      request                           = WebRequest      .Create          (
                                                                   new Uri( m_strUrl )
                                             ) as HttpWebRequest                    ;

      request          .Method          =    "POST"                                ;
      request          .ContentType     =    "application/x-www-form-urlencoded; charset=UTF-8" ;

      UnityEngine.Debug.Log(
         "[DeepLink] 2.post : " + m_stringBuilder.ToString( )
      );


      char[] chars  = m_stringBuilder.ToString( ).ToCharArray( );

      // The length is counted in UTF-8 bytes, not characters. The StreamWriter below writes UTF-8
      // by default, so the declared length matches what is written.
      request.ContentLength     =     Encoding.UTF8.GetByteCount( chars )     ;
      newStream                 =     request.GetRequestStream            ( );
      streamWriter              =     new StreamWriter( newStream )           ;

      streamWriter              .Write                               (
                                                                       chars ,
                                                                         0   ,
                                                                     chars.Length
                                                                     )         ;
      // Closing the writer also closes the request stream, which completes the body before the
      // response is requested.
      streamWriter              .Close                              (  )       ;


      
      // HttpWebRequest throws a WebException for error statuses or connection failures, and that
      // exception reaches the caller.
      response                      =   request  .GetResponse( ) as HttpWebResponse  ;
      // Reads the whole reply as UTF-8.
      streamReader                  =   new StreamReader(

                                               response  .GetResponseStream          (),
                                                             Encoding.GetEncoding("UTF-8")
                                        )                                      ;    
      strReturn                     =     streamReader  .ReadToEnd              ( ) ;


      UnityEngine.Debug.Log(
          "[DeepLink] 3.response : " + strReturn
      );



      streamReader                  .Close                              (  )       ;
      response                      .Close                              (  )       ;

      return            strReturn;      
    }

    
  



  }
}
