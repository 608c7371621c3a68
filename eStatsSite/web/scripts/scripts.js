// Scripts the site's pages call.

// A graph bar's label (the cell with this id) is highlighted while the bar is hovered.
function h(id) {
    document.getElementById(id).className = 'footer-highlight';
}

function u(id) {
    document.getElementById(id).className = '';
}

// A country row (this id) is highlighted while hovered.
function h1(id) {
    document.getElementById(id).style.backgroundColor = '#e8eef4';
}

function u1(id) {
    document.getElementById(id).style.backgroundColor = '';
}

// The domain listing's links: each reloads admin.aspx with its action and the session's token.
function EnableDomain(id, token) {
    window.location.href = 'admin.aspx?enable=' + id + '&token=' + token;
}

function DisableDomain(id, token) {
    window.location.href = 'admin.aspx?disable=' + id + '&token=' + token;
}

function DeleteDomain(id, domain, token) {
    if (confirm('Delete ' + domain + '?')) {
        window.location.href = 'admin.aspx?delete=' + id + '&token=' + token;
    }
}
