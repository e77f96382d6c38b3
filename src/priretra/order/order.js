// 订单管理页面公用脚本
function SelectAll(checked) {
    var inputs = document.getElementsByTagName("input");
    for (var i = 0; i < inputs.length; i++) {
        if (inputs[i].type == "checkbox") inputs[i].checked = checked;
    }
}
function CheckSelect(flag, action) {
    var inputs = document.getElementsByTagName("input");
    for (var i = 0; i < inputs.length; i++) {
        if (inputs[i].type == "checkbox" && inputs[i].checked) {
            return action == "del" ? confirm("确定要对选中的记录执行此操作吗？") : true;
        }
    }
    alert("请先选择记录！");
    return false;
}
function CheckFrm() {
    if (document.getElementById("cname").value == "") { alert("请填写收货人姓名！"); return false; }
    if (document.getElementById("address").value == "") { alert("请填写收货地址！"); return false; }
    return true;
}
function clicka() {
    return confirm("确定要保存订单模板吗？");
}
