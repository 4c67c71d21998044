/*
 * Shapes for order confirmation and order-line requests and responses. OrderLineResponse returns
 * the lines alongside a Columns list of Field and Title pairs that names the fields to show, and a
 * CustomSkuColumn string. Oldetails and OlDetailSub group per-line quantities under an item code,
 * and FieldValue carries one titled value with its own colors.
 */
using System;
using System.Collections.Generic;

namespace TorleTec.Models
{
    #region Orderconfirmation

    /// <summary>
    /// Refers to the cart by its string id, with the organization context.
    /// </summary>
    public class OrderconfirmationRequest
    {
        public string ShoppingCartId { get; set; }
        public OrgContext OrgContext { get; set; }
    }

    # endregion Orderconfirmation

    #region OrderLine

    /// <summary>
    /// The id here is Int64, while OrderLine.__orderlineid is int, so converting one into the other
    /// can overflow.
    /// </summary>
    public class OrderLineRequest
    {
        public Int64 OrderLineId { get; set; }
        public organization_info OrganizationDetail { get; set; }
    }

    /// <summary>
    /// The member is spelled Filed, not Field as in Column.
    /// </summary>
    public class OrderLinedetailRequest
    {
        public string Column { get; set; }
        public string Title { get; set; }
        public string Filed { get; set; }
    }
    /// <summary>
    /// An order line is a flat record: the double-underscore members hold the fixed line data, and
    /// the single-underscore members hold the remaining line fields.
    /// </summary>
    public class OrderLine
    {
        public string __productarticlenumber { get; set; }

        public string __productname { get; set; }

        /// <summary>
        /// The original and adjusted quantities are stored separately, so a change leaves the
        /// original value intact.
        /// </summary>
        public int __originalquantity { get; set; }

        public int __adjustedquantity { get; set; }

        public int __position { get; set; }

        public int __orderlineid { get; set; }

        public int __productionorderid { get; set; }

        /// <summary>
        /// This is the only floating-point member and the only double on the line.
        /// </summary>
        public double __quantityoverage { get; set; }

        public string _item_desc { get; set; }
        public int _sub { get; set; }
        public int _lot { get; set; }
        public int _line { get; set; }
        public string _color { get; set; }
        public int _citemsku { get; set; }
        public int _retail { get; set; }
        /// <summary>
        /// Only _gtin is nullable among the int members, so it alone can be absent instead of 0.
        /// </summary>
        public int? _gtin { get; set; }
        public string _misc1 { get; set; }
        public string _pid { get; set; }
        public string _vendorno { get; set; }
        public string _callout1 { get; set; }
        public string _callout2 { get; set; }
        public string _callout3 { get; set; }
        public string _brandid { get; set; }
        public string _class { get; set; }
        public string _cnsz1 { get; set; }
        public string _cnsz2 { get; set; }
        public string _cnsz3 { get; set; }
        public string _colorcode { get; set; }
        public string _colorname { get; set; }
        public string _ctryorigin { get; set; }
        public string _edp { get; set; }


        public string _freeupc { get; set; }

        public string _msize1 { get; set; }

        public string _msize2 { get; set; }

        public string _msize3 { get; set; }

        public string _osdescln1 { get; set; }

        public string _osdescln2 { get; set; }

        /// <summary>
        /// Prices are kept as strings, as are the _orgprice and _multiprice members.
        /// </summary>
        public string _price { get; set; }

        public string _proddesc { get; set; }

        public string _rn { get; set; }

        public string _size { get; set; }

        public string _sku { get; set; }

        public string _style { get; set; }

        public string _vendor { get; set; }

        public string _vendorstyle { get; set; }

        public string _vendstyle { get; set; }

        public string _yearweek { get; set; }

        public string _zca { get; set; }

        public string _zcontran9a { get; set; }

        public string _orgprice1 { get; set; }

        public string _orgprice2 { get; set; }

        public string _orgprice3 { get; set; }

        public string _orgprice4 { get; set; }

        public string _orgprice5 { get; set; }

        public string _multiprice1 { get; set; }

        public string _multiprice2 { get; set; }

        public string _multiprice3 { get; set; }

        public string _multiprice4 { get; set; }

        public string _datfield1 { get; set; }
        public string _datfield2 { get; set; }
        public string _datfield26 { get; set; }
        public string _datfield23 { get; set; }
        public string _datfield7 { get; set; }
        public string _datfield8 { get; set; }
        public string _datfield10 { get; set; }
        public string _datfield11 { get; set; }

        public string _vntbydate { get; set; }

        public string _datfield6 { get; set; }

    }
    /// <summary>
    /// A Column pairs a field key with its display title, for example Field "_sku" with Title
    /// "SKU".
    /// </summary>
    public class Column
    {
        public string Field { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// ErrorMessage is returned next to the data instead of being thrown.
    /// </summary>
    public class OrderLineResponse
    {
        public List<OrderLine> OrderLine { get; set; }
        public List<Column> Columns { get; set; }
        public string CustomSkuColumn { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Totals one item code in quantity and splits it into orderlines.
    /// </summary>
    public class Oldetails
    {
        public string itemcode { get; set; }
        public int quantity { get; set; }
        public List<OlDetailSub> orderlines { get; set; }
    }

    /// <summary>
    /// LineNo and Quantity are strings here, unlike the int quantity in Oldetails.
    /// </summary>
    public class OlDetailSub
    {
        public string LineNo { get; set; }

        public string Quantity { get; set; }
        public string LabelColor { get; set; }
    }
    /// <summary>
    /// Carries both a label color and a background color, so each value can be styled on its own.
    /// </summary>
    public class FieldValue
    {
        public string Title { get; set; }
        public string Values { get; set; }
        public string LabelColor { get; set; }
        public string Backgroundcolor { get; set; }
    }

    #endregion OrderLine
}
