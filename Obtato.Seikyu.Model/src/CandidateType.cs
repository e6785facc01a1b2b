namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// The origin of an autocomplete candidate. GeneralCandidate stands for a fixed general-sale
    /// entry rather than a stored record.
    /// </summary>
    public enum CandidateType
    {
        /// <summary>
        /// 商品マスタからの候補。
        /// </summary>
        ProductCandidate,
        
        /// <summary>
        /// ユーザーから登録された得意先情報の候補。
        /// </summary>
        CustomerCandidate,
        
        /// <summary>
        /// 架空の存在しない得意先。一般取引の際に使う。
        /// 一般の候補では得意先名や商品IDは常に固定なので、IDはゼロにしている。
        /// </summary>
        GeneralCandidate,
    }
}
