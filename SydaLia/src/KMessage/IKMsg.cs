/*
 * Declares message contracts: each message carries an id and a KMsgType, requests build their
 * complete text, and responses parse received text into a response and an error code.
 */
using SydaLia.KMessage;


namespace SydaLia.KMessage
{
    public interface IKMsg
    {
        int Kid { get; set; }

        KMsgType MsgType { get; set; }
    }

    public interface IKMsgRequest : IKMsg
    {
        string GetCompleteMsg();
        

        void InitExample();


        int? NbLineInResponse {get; set;}
    }


    public interface IKMsgResponse : IKMsg
    {
        void ParseResponseMsg(string msg);

        string MsgResponse { get; set; }


        string ErrorCode { get; set; }
    }


    public enum KMsgType: int
    {
        GEDID = 0,
        GEDID_RESPONSE = 1,
        GEDID_EXT = 2
    }
}
